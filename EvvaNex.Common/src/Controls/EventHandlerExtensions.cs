/*
 * Raises an event by walking the delegate's invocation list in order and calling each handler with
 * the same sender and arguments. Task-returning handlers are awaited one after another, so each
 * finishes before the next starts; the others run inline, and the first matching type test decides
 * how. An exception from any handler ends the loop.
 */
namespace EvvaNex.Common.Controls
{
    using System;
    using System.Threading.Tasks;

    public static class EventHandlerExtensions
    {
        public static async Task InvokeAsync<TEventArgs>(this MulticastDelegate multicastDelegate, object sender, TEventArgs e)
            where TEventArgs : EventArgs
        {
            foreach (var handler in multicastDelegate.GetInvocationList())
            {
                if (handler is Func<object, TEventArgs, Task> asyncHandler)
                {
                    await asyncHandler(sender, e);
                }
                else if (handler is Action<object, TEventArgs> syncHandler)
                {
                    syncHandler(sender, e); // 处理传统 Action<object, TEventArgs> 类型的事件
                }
                else if (handler is EventHandler<TEventArgs> eventHandler)
                {
                    eventHandler(sender, e); // 处理传统 EventHandler<TEventArgs> 类型的事件
                }
                else if (handler is Delegate delegateHandler)
                {
                    // 处理其他类型的委托
                    delegateHandler.DynamicInvoke(sender, e);
                }
            }
        }
    }
}
