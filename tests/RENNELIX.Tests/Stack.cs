using System.Reflection;
using Xunit;

namespace RENNELIX.Tests
{
    /// <summary>
    /// Reaches the stand-in stack's components behind the interfaces a component holds.
    /// </summary>
    internal static unsafe class Stack
    {
        /// <summary>
        /// The stand-in component behind a native interface, holding one more reference to it so
        /// that it outlives the library component that holds the interface (see AssertLetGo).
        /// </summary>
        public static T Hold<T>(void* iface) where T : StackComponent
        {
            ((IBLBase*)iface)->AddRef();
            return StandInObject.Of<T>(((IBLBase*)iface)->_object);
        }

        public static StackComponent Hold(void* iface)
        {
            return Hold<StackComponent>(iface);
        }

        /// <summary>
        /// The interface a component keeps in a private field, for the components that have no
        /// accessor for it.
        /// </summary>
        public static void* Field(object owner, string name)
        {
            return Pointer.Unbox(owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner));
        }

        /// <summary>
        /// After the library component was disposed: its listeners are unregistered and the
        /// reference Hold took is the last one.
        /// </summary>
        public static void AssertLetGo(StackComponent component, void* iface)
        {
            Assert.Empty(component.Listeners);
            Assert.Equal(0u, ((IBLBase*)iface)->Release());
        }
    }
}
