/*
 * Multiplies a particle emitter's sizes and velocities by a single factor once at Start. A factor
 * of 2, for example, doubles the minimum and maximum size and every velocity setting.
 */
using System;
using UnityEngine;
[Serializable]
public class ParticleScale : MonoBehaviour
{
    public float particleScale;
    public ParticleScale()
    {
        particleScale = 1;
    }

    public virtual void Start()
    {
        // Each value is scaled from its current value, so the scaling assumes Start runs once on
        // the emitter's settings.
        particleEmitter.minSize = particleEmitter.minSize * particleScale;
        particleEmitter.maxSize = particleEmitter.maxSize * particleScale;
        particleEmitter.worldVelocity = particleEmitter.worldVelocity * particleScale;
        particleEmitter.localVelocity = particleEmitter.localVelocity * particleScale;
        particleEmitter.rndVelocity = particleEmitter.rndVelocity * particleScale;
        particleEmitter.angularVelocity = particleEmitter.angularVelocity * particleScale;
        particleEmitter.rndAngularVelocity = particleEmitter.rndAngularVelocity * particleScale;
    }

    public virtual void Update() {}
}
