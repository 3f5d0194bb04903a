/*
 * Buffers recent inputs in arrival order: Enqueue appends, and each fixed update drops every entry
 * whose frame number is more than ten frames behind the scene's current frame. The component
 * registers itself with DomeComponentMeta when constructed and unregisters when deactivated.
 */
using System.Collections.Generic;

namespace ComponentEngine
{
    public sealed class InputCacheComponent : DomeComponent, DomeInterface, DomeSceneFixedUpdateEvent
    {
        public LinkedList<InputCache> inputCache;

        public InputCacheComponent()
        {
            inputCache = new LinkedList<InputCache>();

            DomeComponentMeta.RegistryObject(this);
        }

        public void Enqueue(InputCache input)
        {
            inputCache.AddLast(input);
        }

        public override void Deactivated()
        {
            base.Deactivated();

            DomeComponentMeta.UnRegistryObject(this);
        }

        public void FixedUpdated(DomeSceneCore scene)
        {
            LinkedListNode<InputCache> iter = inputCache.First;
            while(iter != null)
            {
                // With the scene at frame 100, an entry from frame 89 (11 behind) is removed, and
                // one from frame 90 (10 behind) is kept.
                if(scene.iCurrSelfFrameNumber - iter.Value.iCurrFrameNumber > 10)
                {
                    // The node is saved and the iterator advanced before Remove, because a removed
                    // LinkedListNode has its Next reset to null and the walk would stop.
                    LinkedListNode<InputCache> temp = iter;
                    iter = iter.Next;
                    inputCache.Remove(temp);
                }
                else
                {
                    iter = iter.Next;
                }
            }
        }
    }
}
