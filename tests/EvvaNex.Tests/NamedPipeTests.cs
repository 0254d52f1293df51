using System;
using EvvaNex.Common;
using Xunit;

namespace EvvaNex.Tests
{
    public class NamedPipeTests
    {
        /// <summary>
        /// The subclass gives each test its own pipe name and exposes the protected OnStart and
        /// OnStop.
        /// </summary>
        private class PipeService : EvvaNexServiceBase
        {
            private readonly string name;

            public PipeService(string name)
            {
                this.name = name;
            }

            protected override string pipeName => name;

            public void Begin() => OnStart(null);

            public void End() => OnStop();
        }

        [Fact]
        public async System.Threading.Tasks.Task StatusIsAnsweredOverThePipe()
        {
            // A fresh name keeps parallel or leftover services off this pipe.
            var name = "EvvaNexTest_" + Guid.NewGuid().ToString("N");
            var service = new PipeService(name);
            service.Begin();
            try
            {
                // The server thread opens the pipe shortly after OnStart returns.
                for (int i = 0; i < 50 && !NamedPipeHelper.IsNamedPipeAvailable(name); i++)
                {
                    // At most 50 waits of 100 ms, 5 s in all; Init runs afterwards even if the
                    // pipe never showed up.
                    await System.Threading.Tasks.Task.Delay(100);
                }
                NamedPipeHelper.Init(name);
                // Another helper disposed leaves the shared one working.
                new NamedPipeHelper("other").Dispose();
                // As the tray asks: Status, then Notify right after it, again and again.
                for (int i = 0; i < 10; i++)
                {
                    Assert.Equal("Waiting", await NamedPipeHelper.Instance.SendPipeMessageAsync<string, string>("Status", null));
                    Assert.Empty(await NamedPipeHelper.Instance.SendPipeMessageAsync<string, System.Collections.Generic.IList<string>>("Notify", null));
                }
            }
            finally
            {
                // The pipe server is stopped even when an assertion fails.
                service.End();
            }
        }
    }
}
