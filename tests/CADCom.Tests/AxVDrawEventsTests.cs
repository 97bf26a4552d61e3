using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using AxVDrawLib5;
using Xunit;

namespace CADCom.Tests
{
    public class AxVDrawEventsTests
    {
        // The control's side of COM events, which Mono does not have: one connection point that
        // keeps the sinks advised to it and calls them when the control fires OpenURL.
        class Control : IConnectionPointContainer, IConnectionPoint
        {
            public Guid Asked;
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            int next = 1;

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { Asked = riid; ppCP = this; }
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = next++; Sinks.Add(pdwCookie, pUnkSink); }
            public void Unadvise(int dwCookie) { throw new NotImplementedException(); }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
            public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }

            public void FireOpenURL(ref string url, ref short cancel)
            {
                foreach (object sink in new List<object>(Sinks.Values))
                    ((VDrawLib5._DVdrawEvents)sink).OpenURL(ref url, ref cancel);
            }
        }

        // Subscribing through the control's event interface advises a sink helper on the event
        // connection point; OpenURL fired there reaches the AxVDraw handler through the wrapper's
        // multicaster, and the handler's answer goes back to the control.
        [Fact]
        public void OpenURL_fired_on_the_sink_helper_reaches_the_AxVDraw_handler()
        {
            var ax = new AxVDraw();
            string seen = null;
            ax.OpenURL += (sender, e) => { seen = e.uRLname; e.uRLname = "file:///local.vdml"; e.cancel = 1; };

            var control = new Control();
            var provider = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(VDrawLib5._DVdrawEvents_Event), typeof(ComEventInterfaceAttribute));
            var events = (VDrawLib5._DVdrawEvents_Event)Activator.CreateInstance(provider.EventProvider, control);
            VDrawLib5._DVdrawEvents_OpenURLEventHandler handler = new AxVDrawEventMulticaster(ax).OpenURL;
            events.OpenURL += handler;

            Assert.Equal(typeof(VDrawLib5._DVdrawEvents).GUID, control.Asked);
            Assert.IsType<VDrawLib5._DVdrawEvents_SinkHelper>(Assert.Single(control.Sinks.Values));
            string url = "http://example.org/drawing.vdml";
            short cancel = 0;
            control.FireOpenURL(ref url, ref cancel);
            Assert.Equal("http://example.org/drawing.vdml", seen);
            Assert.Equal("file:///local.vdml", url);
            Assert.Equal(1, cancel);
        }
    }
}
