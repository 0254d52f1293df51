// Stand-in for Mapster (no net48 build is served): Adapt<T> copies the public properties that
// source and target share by name and type into a new T.
using System.Linq;

namespace Mapster
{
    public static class TypeAdapter
    {
        public static T Adapt<T>(object source) where T : new()
        {
            var target = new T();
            foreach (var from in source.GetType().GetProperties().Where(p => p.CanRead))
            {
                var to = typeof(T).GetProperty(from.Name);
                if (to != null && to.CanWrite && to.PropertyType == from.PropertyType)
                {
                    to.SetValue(target, from.GetValue(source));
                }
            }
            return target;
        }
    }

    public static class TypeAdapterExtensions
    {
        public static T Adapt<T>(this object source) where T : new() => TypeAdapter.Adapt<T>(source);
    }
}
