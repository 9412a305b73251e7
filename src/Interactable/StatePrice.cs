/*
 * Serializable pair of a resource list and a special-requirements sprite.
 */
using UnityEngine;
using game;

namespace Interactable
{
    [System.Serializable]
    public struct StatePrice
    {
        public Sprite SpecialRequirementsSprite;
        public ResourceList Resources;
    }
}
