/*
 * A MonoBehaviour that waits one second after Start, then runs a check method whose body is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
[Serializable]
public class AiBehaviorsCheckForPlayers : MonoBehaviour
{
    public AiBehaviorsCheckForPlayers() {}
    public virtual IEnumerator Start()
    {
        // Start runs as a coroutine, so the check happens one second after the object starts.
        yield return new WaitForSeconds(1f);
        _CheckForPlayers();
    }

    public virtual void _CheckForPlayers() {}
}
