// Replacement support: an IAsyncResult that is complete when it is made. The Xbox finished storage
// and Guide requests later; here they finish at once, so the result carries its answer and a
// signalled wait handle.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework
{
    internal sealed class CompletedAsyncResult : IAsyncResult
    {
        private readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

        public CompletedAsyncResult(object value, AsyncCallback callback, object state)
        {
            Value = value;
            AsyncState = state;
            if (callback != null)
                callback(this);
        }

        public object Value { get; }
        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
    }
}
