/*
 * An empty MonoBehaviour with no fields, settings or behaviour.
 */
using System;
using UnityEngine;
[Serializable]
public class AIBehaviorsCharacterAnimatorJS : MonoBehaviour
{
    public AIBehaviorsCharacterAnimatorJS() {}
}
