/*
 * Tracks each actor it creates so that a scene change can destroy them all. Creating an actor only
 * records its prefab path, camera and placement. The model is spawned later, when the caller runs
 * the actor's InstantiateAsync.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Creates actors and destroys them, one by one or all at a scene change.
    /// </summary>
    public class ActorObjectManager
    {
        public const string ModelFolder = "Model/";

        private readonly List<IActorController> _actors = new List<IActorController>();

        public IActorController CreateUI3DActor(int modelId, Camera camera, TransformHelper.TransformData placement)
        {
            // The path comes from the model folder and the id, so model 1001 becomes "Model/1001".
            return CreateUI3DActor(ModelFolder + modelId, camera, placement);
        }

        public IActorController CreateUI3DActor(string prefabPath, Camera camera, TransformHelper.TransformData placement)
        {
            ActorController actor = new ActorController(prefabPath, camera, placement);
            _actors.Add(actor);
            return actor;
        }

        public void DestroyObjectImmediately(IActorController actor)
        {
            if (actor != null)
            {
                // A null actor is ignored. An actor that is not in the list is still destroyed.
                _actors.Remove(actor);
                actor.DestroyObject();
            }
        }

        public void Destroy()
        {
            foreach (IActorController actor in _actors)
            {
                actor.DestroyObject();
            }
            _actors.Clear();
        }
    }
}
