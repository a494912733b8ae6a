/*
 * Passes the player's start of an interaction on to listeners, together with the object that was
 * hit and the raycast hit.
 */
using System;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// Has no members, so any class can be handed over as the object of an interaction.
    /// </summary>
    public interface IInteractableObjectManager
    {
    }

    public interface IInteractionPlayerManager
    {
        event Action<IInteractableObjectManager, RaycastHit> OnStartInteraction;
    }

    public class InteractionPlayerManager : IInteractionPlayerManager
    {
        public event Action<IInteractableObjectManager, RaycastHit> OnStartInteraction;

        /// <summary>
        /// The player interacts with the object that the ray hit.
        /// </summary>
        public void StartInteraction(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            // With no listeners the call does nothing; the hit is passed on as it is.
            OnStartInteraction?.Invoke(p_interactable, p_raycastHit);
        }
    }
}
