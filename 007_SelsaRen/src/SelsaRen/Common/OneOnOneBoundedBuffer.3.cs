namespace SelsaRen.Common
{
    public partial class OneOnOneBoundedBuffer<T>
    {
        private partial class BufferEnumerator<T>
        {
            /// <summary>The buffer read, and the item taken last.</summary>
            private OneOnOneBoundedBuffer<T> m_buffer;
            private T m_current;
        }
    }
}

namespace SelsaRen.Common
{
    public partial class Separate1on1BoundedBuffer<T>
    {
        public partial class Consumer
        {
            private partial class ConsumerEnumerator
            {
                /// <summary>The consumer read, and the item taken last.</summary>
                private Separate1on1BoundedBuffer<T>.Consumer m_consumer;
                private T m_current;
            }
        }
    }
}
