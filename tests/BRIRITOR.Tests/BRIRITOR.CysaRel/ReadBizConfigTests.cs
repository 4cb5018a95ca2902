/*
 * Tests ReadBizConfig's loading of a business configuration by reflection. The constructor builds
 * a temporary tree: an app folder holding s/d/BizReflect.config, and a biz folder holding a copy
 * of the test assembly. The config maps AppType "Test.Biz.dll" to TestReflectConfig in that copy,
 * and the constructor then points ReadBizConfig at the app folder. The tests check three cases:
 * the configured type arrives as a remoting proxy, initialised with the given parameter; an
 * unknown AppType gives the callback null; and a missing dll raises CysaRelException. xUnit
 * creates a new instance for each test, so each test gets its own tree.
 */
using System;
using System.IO;
using BRIRITOR.CysaRel;
using BRIRITOR.CysaRel.Reflect;
using Xunit;

namespace BRIRITOR.Tests.P012
{
    /// <summary>
    /// The business configuration that the tests load by reflection, as a business dll would
    /// carry it; it crosses into the test's domain by reference.
    /// </summary>
    public class TestReflectConfig : MarshalByRefObject, IReflectConfig
    {
        private object m_Tag;
        public string AppType { get { return "TestApp"; } }
        /// <summary>
        /// Reports the value given to InitConfig, so the test can see that the parameter reached
        /// the loaded object.
        /// </summary>
        public string Title { get { return "Loaded:" + m_Tag; } }
        public void InitConfig(object tag) { m_Tag = tag; }
    }

    public class ReadBizConfigTests : IDisposable
    {
        private readonly string m_Root;
        private readonly string m_AppDir;

        public ReadBizConfigTests()
        {
            m_Root = Path.Combine(Path.GetTempPath(), "p012r_" + Guid.NewGuid().ToString("N"));
            m_AppDir = Path.Combine(m_Root, "app");
            Directory.CreateDirectory(Path.Combine(m_AppDir, "s", "d"));
            Directory.CreateDirectory(Path.Combine(m_Root, "biz"));
            string testDll = typeof(TestReflectConfig).Assembly.Location;
            // A real copy of the test assembly, so the file named in RealizeComponent exists in
            // biz.
            File.Copy(testDll, Path.Combine(m_Root, "biz", Path.GetFileName(testDll)));
            File.WriteAllText(Path.Combine(m_AppDir, "s", "d", "BizReflect.config"),
                "<Root><Item><AppType>Test.Biz.dll</AppType><BizType>Backup</BizType><ClientPath>biz\\</ClientPath>" +
                "<RealizeComponent>" + Path.GetFileName(testDll) + "</RealizeComponent>" +
                "<RealizeNameSpace>" + typeof(TestReflectConfig).FullName + "</RealizeNameSpace></Item></Root>");
            // A static setting; each test's constructor points it at that test's own tree.
            ReadBizConfig.SetRefectDirectory(m_AppDir);
        }

        public void Dispose()
        {
            // Both kinds of delete error are swallowed, so cleanup never fails a test.
            try { Directory.Delete(m_Root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        [Fact]
        public void ConfiguredBusinessDll_IsLoadedInAChildDomain_AndInitialised()
        {
            string appType = null, title = null;
            bool fromOtherDomain = false;
            // The asserts after this call read variables set inside the callback, so they rely on
            // the callback having run before ReflectConfigInfo returns. "params" is the value that
            // comes back in Title as "Loaded:params".
            ReadBizConfig.ReflectConfigInfo("Test.Biz.dll", sender =>
            {
                Assert.NotNull(sender);
                appType = sender.AppType;
                title = sender.Title;
                // A MarshalByRefObject reached across AppDomains shows up as a transparent proxy.
                fromOtherDomain = System.Runtime.Remoting.RemotingServices.IsTransparentProxy(sender);
            }, "params");

            Assert.Equal("TestApp", appType);
            Assert.Equal("Loaded:params", title);
            Assert.True(fromOtherDomain);
        }

        [Fact]
        public void UnknownAppType_HandsNullToTheCallback()
        {
            bool called = false;
            // The flag proves the callback is still invoked for an unmatched AppType, and the
            // inner assert checks that it got null.
            ReadBizConfig.ReflectConfigInfo("Other.dll", sender => { called = true; Assert.Null(sender); }, null);
            Assert.True(called);
        }

        [Fact]
        public void MissingBusinessDll_IsReported()
        {
            // Removes the only file in biz, the copied dll, before the load is attempted.
            File.Delete(Directory.GetFiles(Path.Combine(m_Root, "biz"))[0]);
            Assert.Throws<CysaRelException>(() => ReadBizConfig.ReflectConfigInfo("Test.Biz.dll", sender => { }, null));
        }
    }
}
