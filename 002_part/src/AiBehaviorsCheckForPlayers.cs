/*
 * A MonoBehaviour that waits one second after Start, then runs CheckForPlayers, the check that the
 * CheckForPlayers message from Wolf_Ragdoll, Ragdoll_Animal and NewInfo also reaches; its body is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class AiBehaviorsCheckForPlayers : MonoBehaviour
{
    public AiBehaviorsCheckForPlayers() {}
    public virtual IEnumerator Start()
    {
        // Start runs as a coroutine, so the check happens one second after the object starts.
        yield return new WaitForSeconds(1f);
        CheckForPlayers();
    }

    public virtual void CheckForPlayers() {}
}
