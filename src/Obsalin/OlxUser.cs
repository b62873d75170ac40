/*
 * Wraps a single OlxUserData value in a property named data.
 */
namespace Obsalin
{
    public class OlxUser
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OlxUserData _data;
        public OlxUserData data { get => _data; set => _data = value; }
    }
}
