using System;

namespace GameLogic
{
    /// <summary>
    /// Base of the models that raise their own events (StoreModel raises StoreEvent values).
    /// Nothing in the game listens to them.
    /// </summary>
    public abstract class ModelBase
    {
        protected void SendEvent(Enum evt, object param = null)
        {
        }
    }
}
