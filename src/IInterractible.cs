/*
 * Contract for objects that announce their own death and expose their GameObject.
 */
using System;
using UnityEngine;

public interface IInterractible
{
    /// <summary>
    /// The event passes the dying object itself, so one handler can serve many objects.
    /// </summary>
    event Action<IInterractible> OnDeath;

    GameObject ReturnGameObject();
}
