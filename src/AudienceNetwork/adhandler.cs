/*
 * Marshals actions onto Unity's main thread: any thread enqueues them, and Update drains the queue
 * each frame, running them in enqueue order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace AudienceNetwork
{
    public class AdHandler : MonoBehaviour
    {
        /// <summary>
        /// Static, so every instance shares it and any active handler may run actions queued
        /// through another.
        /// </summary>
        private static readonly ConcurrentQueue<Action> executeOnMainThreadQueue = new ConcurrentQueue<Action>();

        public void executeOnMainThread(Action action)
        {
            executeOnMainThreadQueue.Enqueue(action);
        }

        void Update()
        {
            Action action;
            while (executeOnMainThreadQueue.TryDequeue(out action))
            {
                action.Invoke();
            }
        }

        public void removeFromParent()
        {
            Destroy(this);
        }
    }
}
