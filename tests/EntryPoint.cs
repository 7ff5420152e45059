using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace com.peldenia.PC.Tests
{
    /// <summary>
    /// The programs save settings to their own exe's config (Assembly.GetEntryAssembly), which a
    /// test domain lacks; running this assembly's empty Main once makes it the entry assembly.
    /// </summary>
    [SetUpFixture]
    public class EntryPoint
    {
        static string _configFile, _config;

        public static void Main(string[] args) { }

        /// <summary>
        /// Under Mono, Configuration.Save in its default (Modified) mode writes only the settings it
        /// changed and drops the rest, so a test that makes the product save settings (a sign-in,
        /// the units) puts the test config back afterwards.
        /// </summary>
        public static void RestoreConfig()
        {
            File.WriteAllText(_configFile, _config);
            ConfigurationManager.RefreshSection("appSettings");
        }

        [OneTimeSetUp]
        public void MakeEntryAssembly()
        {
            if (Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(EntryPoint).Assembly.Location);
            _configFile = Assembly.GetEntryAssembly().Location + ".config";
            _config = File.ReadAllText(_configFile);
        }
    }
}
