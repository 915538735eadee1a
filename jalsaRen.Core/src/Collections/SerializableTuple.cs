/*
 * Mutable pair with public setters; the private parameterless constructor allows reflection to
 * create an empty instance and set both items afterwards.
 */
namespace jalsaRen.Core.Collections
{
    public class SerializableTuple<T1, T2>
    {
        public T1 Item1 { get; set; }

        public T2 Item2 { get; set; }

        private SerializableTuple()
        {
        }

        public SerializableTuple(T1 item1, T2 item2)
        {
            this.Item1 = item1;
            this.Item2 = item2;
        }
    }
}
