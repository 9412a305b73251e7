/*
 * Serializable pair of a resource list and an AddImmediately flag.
 */
using UnityEngine;
using game;

namespace Interactable
{
    [System.Serializable]
    public struct StateIncome
    {
        public ResourceList Resources;
        public bool AddImmediately;
    }
}
