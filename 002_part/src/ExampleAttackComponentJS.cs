/*
 * An empty MonoBehaviour with no fields, settings or behaviour.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class ExampleAttackComponentJS : MonoBehaviour
{
    public ExampleAttackComponentJS() {}
}
