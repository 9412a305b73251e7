/*
 * Serializable pair of a worker kind and an animation name.
 */
using UnityEngine;
using game;

namespace Interactable
{
    [System.Serializable]
    public struct RequiredWorker
    {
        public E_PEOPLE_TYPE WorkerType;
        public string Animation;
    }
}
