using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using GARTARA.Configuration;
using GARTARA.Framework;
using GARTARA.WinUICommons;
using Xunit;

namespace RegApp.Tests
{
    /// <summary>The rules of the command line and of the store that the registration jobs rest on.</summary>
    [Collection("RegApp store")]
    public class CommandLineRuleTests
    {
        /// <summary>
        /// Single throws when no switch, or more than one, has this default name, so a renamed or
        /// duplicated switch fails the test at once.
        /// </summary>
        static CmdLineParam Switch(string name)
        {
            return CommandLineHelper.regOnlyCmdLineParms.Single(p => p.DefaultName == name);
        }

        /// <summary>
        /// The prefixes "/", "-" and "--" and the separators ":" and "=" are all accepted. Only the
        /// first separator splits, so "a=b:c" stays whole as the value, and a bare switch gets an
        /// empty value.
        /// </summary>
        [Theory]
        [InlineData("/VDir:/App", "vdir", "/App")]
        [InlineData("-path=C:\\web", "path", "C:\\web")]
        [InlineData("--name:a=b:c", "name", "a=b:c")]
        [InlineData("/register", "register", "")]
        public void SwitchForms_SplitAtTheFirstSeparator(string arg, string name, string value)
        {
            Assert.Equal(new[] { name, value }, CommandLineHelper.SplitParmNameValuePair(arg));
        }

        [Fact]
        public void SwitchMadeOfPrefixOnly_HasNoName()
        {
            // A prefix with no name after it yields null rather than an empty name.
            Assert.Null(CommandLineHelper.SplitParmNameValuePair("--"));
        }

        [Fact]
        public void BoolWords()
        {
            // The empty string counts as true, so a bare boolean switch turns its option on.
            foreach (string yes in new[] { "allow", "start", "true", "on", "", "yep" })
                Assert.True(CmdLineParam.ParseBool(yes));
            foreach (string no in new[] { "deny", "prohibit", "stop", "false", "off", "nope" })
                Assert.False(CmdLineParam.ParseBool(no));
            // Words are matched case-sensitively: "Yes" is not recognised and gives null, while
            // ConvertValue rejects an unknown word by throwing.
            Assert.Null(CmdLineParam.ParseBool("Yes"));
            Assert.Throws<ArgumentException>(() => Switch("createshortcut").ConvertValue("maybe"));
        }

        [Fact]
        public void ValuesLimitedToAList_AreCheckedCaseSensitively()
        {
            // List values must match in case exactly. aspnetversion converts to the int 4, and 5
            // is not in its list.
            Assert.Equal("PrivateLocalSystem", Switch("apphost").ConvertValue("PrivateLocalSystem"));
            Assert.Throws<ApplicationException>(() => Switch("apphost").ConvertValue("privatelocalsystem"));
            Assert.Equal(4, Switch("aspnetversion").ConvertValue("4"));
            Assert.Throws<ApplicationException>(() => Switch("aspnetversion").ConvertValue("5"));
        }

        [Fact]
        public void Lists_SplitOnCommaAndSemicolon()
        {
            // Commas and semicolons both split, and each item is trimmed. An empty list is
            // rejected.
            Assert.Equal(new[] { "http://*:1/", "http://*:2/", "x" }, (string[])Switch("listenendpoints").ConvertValue(" http://*:1/ ;http://*:2/, x"));
            Assert.Throws<ArgumentException>(() => Switch("listenendpoints").ConvertValue(""));

            // When the part before '|' is not a number, the timeout falls back to 60000. The text
            // after '|' becomes the path and query.
            var start = (AutoStartCmdLineParam.AutoStartInfo)Switch("autostart").ConvertValue("abc|/x");
            Assert.Equal(60000, start.timeout);
            Assert.Equal("/x", start.pathAndQuerString);
        }

        /// <summary>
        /// InitAppEntrySettings returns null on success. The out values are not needed for the
        /// authentication checks.
        /// </summary>
        static WebAppConfigEntry Apply(AuthenticationSchemes mode, string name, bool value)
        {
            var entry = new WebAppConfigEntry { AuthenicationMode = mode };
            RuntimeVersion runtime;
            bool force32, shared;
            ProcessIdentity identity;
            Assert.Null(CommandLineHelper.InitAppEntrySettings(new Dictionary<string, object> { { name, value } }, entry, out runtime, out force32, out shared, out identity));
            return entry;
        }

        [Fact]
        public void AuthenticationSwitches_OnReplacesTheModeAndOffClearsItsBit()
        {
            var both = AuthenticationSchemes.Anonymous | AuthenticationSchemes.Basic;
            // Turning a scheme on replaces the whole mode. Turning one off clears only its bit,
            // and turning off a scheme that was not set leaves the mode unchanged.
            Assert.Equal(AuthenticationSchemes.Basic, Apply(AuthenticationSchemes.Anonymous, "basicauthentication", true).AuthenicationMode);
            Assert.Equal(AuthenticationSchemes.Basic, Apply(both, "anonymousauthentication", false).AuthenicationMode);
            Assert.Equal(both, Apply(both, "digestauthentication", false).AuthenicationMode);
            Assert.Equal(AuthenticationSchemes.IntegratedWindowsAuthentication, Apply(both, "windowsntlmauth", true).AuthenicationMode);
        }

        [Fact]
        public void Registration_PicksTheHostByRuntimeBitnessPoolAndIdentity()
        {
            // The config folder is process-wide. The shared "RegApp store" collection keeps xUnit
            // from running this alongside RegAppJobTests, which also sets it.
            string cfg = Path.Combine(Path.GetTempPath(), "regapp-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable(Metabase.ConfigFolderVariable, cfg);
            try
            {
                var legacy = Metabase.GetWebAppEntry(Guid.NewGuid(), true);
                RuntimeVersion runtime;
                bool force32, shared;
                ProcessIdentity identity;
                // Version 1 with a private LocalSystem host must end up as a private CLR v2 x86
                // host running as LocalSystem.
                Assert.Null(CommandLineHelper.InitAppEntrySettings(new Dictionary<string, object> { { "aspnetversion", 1 }, { "apphost", "PrivateLocalSystem" } },
                    legacy, out runtime, out force32, out shared, out identity));
                Metabase.RegisterApplication(runtime, force32, shared, identity, legacy, null);

                var a = Metabase.GetWebAppEntry(Guid.NewGuid(), true);
                var b = Metabase.GetWebAppEntry(Guid.NewGuid(), true);
                // Two apps with the same runtime, bitness, pool and identity share one host,
                // listed in registration order. That makes two hosts in all.
                Metabase.RegisterApplication(RuntimeVersion.v4, false, true, ProcessIdentity.NetworkService, a, null);
                Metabase.RegisterApplication(RuntimeVersion.v4, false, true, ProcessIdentity.NetworkService, b, null);

                var hosts = Metabase.GetHostProcesses();
                Assert.Equal(2, hosts.Count);
                var own = hosts.Single(h => h.Applications.Any(x => x.ID == legacy.ID));
                Assert.True(own.IsPrivateHost);
                Assert.Equal(HostProcessClrAndBitness.C_ClrV2_x86, own.HostType);
                Assert.Equal(ProcessIdentity.LocalSystem, own.Identity);
                var sharedHost = hosts.Single(h => h != own);
                Assert.Equal(HostProcessClrAndBitness.D_ClrV4_AnyCpu, sharedHost.HostType);
                Assert.Equal(new[] { a.ID, b.ID }, sharedHost.Applications.Select(x => x.ID));
            }
            finally
            {
                Directory.Delete(cfg, true);
            }
        }
    }
}
