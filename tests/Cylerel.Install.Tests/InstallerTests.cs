/*
 * xUnit tests for the installer helpers: zip extraction from a byte array, the embedded payload,
 * attribute lookup in Config.xml, locating the logo, ini key edits, registry keys under a
 * switchable base key, and writing the SharpZipLib assembly to disk. Each test instance creates
 * its own temporary folder in the constructor, and Dispose deletes it with all its contents.
 * RegKey.BaseKey and the current directory are static state, so the tests that change them restore
 * them in finally blocks.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Install_Setup;
using Microsoft.Win32;
using Xunit;

namespace Cylerel.Install.Tests
{
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so every test instance gets a
        /// distinct folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "cylerel-setup-" + Guid.NewGuid().ToString("N"));

        public InstallerTests() => Directory.CreateDirectory(folder);

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void ZipHelper_ExtractsNestedFilesWithoutFolderEntries()
        {
            byte[] zip;
            using (var memory = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream stays readable after the archive is
                // disposed. Disposing the archive writes the central directory, so ToArray must
                // come after it.
                using (var archive = new ZipArchive(memory, ZipArchiveMode.Create, true))
                {
                    // Only file entries are written, with no directory entries, so the extractor
                    // has to create addin/bin itself.
                    foreach (string name in new[] { "top.txt", "addin/bin/markbook.dll" })
                        using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                            writer.Write("content of " + name);
                }
                zip = memory.ToArray();
            }
            string target = Path.Combine(folder, "install");

            ZIPHelper.Extract(zip, target);

            Assert.Equal("content of top.txt", File.ReadAllText(Path.Combine(target, "top.txt")));
            Assert.Equal("content of addin/bin/markbook.dll", File.ReadAllText(Path.Combine(target, "addin", "bin", "markbook.dll")));
        }

        [Fact]
        public void EmbeddedPayload_Extracts()
        {
            var assembly = typeof(ZIPHelper).Assembly;
            byte[] block;
            // The payload resource is named after the assembly name followed by ".Ksbb.zip".
            using (Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + ".Ksbb.zip"))
            {
                block = new byte[stream.Length];
                stream.Read(block, 0, block.Length);
            }
            ZIPHelper.Extract(block, folder);
            Assert.Contains("Placeholder payload", File.ReadAllText(Path.Combine(folder, "README.txt")));
        }

        [Fact]
        public void XmlHelper_ReadsTheFirstAttributedChildOfConfig()
        {
            string xml = Path.Combine(folder, "Config.xml");
            // The expected values show that the helper passes over the attribute-less <empty/>,
            // reads from setup, and ignores the later other element.
            File.WriteAllText(xml, "<config><empty/><setup ver=\"2.1\" appname=\"书\"/><other ver=\"9\"/></config>");
            Assert.Equal("2.1", XMLhelper.GetXMLInformation(xml, "ver"));
            Assert.Equal("书", XMLhelper.GetXMLInformation(xml, "appname"));

            // When no child carries attributes, the helper returns an empty string.
            File.WriteAllText(xml, "<config><empty/></config>");
            Assert.Equal(string.Empty, XMLhelper.GetXMLInformation(xml, "ver"));
        }

        [Fact]
        public void XmlHelper_GivesTheLogoBesideTheProgram_OrFalse()
        {
            // Relies on logo.png being copied beside the test binaries.
            string logo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logo.png");
            Assert.True(File.Exists(logo));
            Assert.Equal(logo, XMLhelper.GetXMLlogo());
            string aside = Path.Combine(folder, "logo.png");
            // Moving the logo away makes GetXMLlogo return the string "false". The finally block
            // moves it back for later tests.
            File.Move(logo, aside);
            try
            {
                Assert.Equal("false", XMLhelper.GetXMLlogo());
            }
            finally
            {
                File.Move(aside, logo);
            }
        }

        [Fact]
        public void IniHelper_WritesAndChangesKeysInTheirSection()
        {
            IniHelper.iniPath = Path.Combine(folder, "markbook.ini");
            // The file does not exist yet, so the first call creates the [VERSION] section and the
            // second call appends SerID after v.
            IniHelper.SetIniValue("VERSION", "v", "1.0");
            IniHelper.SetIniValue("VERSION", "SerID", "42");
            Assert.Equal(new[] { "[VERSION]", "v=1.0", "SerID=42" }, File.ReadAllLines(IniHelper.iniPath));

            // Adds a second section with its own v. The expected lines show that the edit stays
            // inside VERSION and that MarkString lands after SerID, before [OTHER].
            File.AppendAllText(IniHelper.iniPath, "[OTHER]\r\nv=keep\r\n");
            IniHelper.SetIniValue("VERSION", "v", "2.0");
            IniHelper.SetIniValue("VERSION", "MarkString", "mark");
            Assert.Equal(new[] { "[VERSION]", "v=2.0", "SerID=42", "MarkString=mark", "[OTHER]", "v=keep" }, File.ReadAllLines(IniHelper.iniPath));
        }

        [Fact]
        public void RegKey_CreatesFindsSetsAndDeletes_UnderItsBaseKey()
        {
            const string parent = @"software\cyleraltest\";
            // A fresh key name on each run keeps this run from seeing keys left by earlier ones.
            string name = "addin" + Guid.NewGuid().ToString("N");
            try
            {
                // Points the helper at HKEY_CURRENT_USER for this test.
                RegKey.BaseKey = Registry.CurrentUser;
                Assert.True(RegKey.CreateRegistryFolder(parent, name));
                // Creating a key that already exists returns false.
                Assert.False(RegKey.CreateRegistryFolder(parent, name));
                Assert.True(RegKey.IsRegistryFolderExist(parent, name));
                Assert.True(RegKey.CreateOrSetRegistryKey(parent + name, "LoadBehavior", "3", RegistryValueKind.DWord));
                // "three" cannot be stored as a DWord, so the call returns false and the stored
                // value stays 3.
                Assert.False(RegKey.CreateOrSetRegistryKey(parent + name, "LoadBehavior", "three", RegistryValueKind.DWord));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(parent + name))
                    Assert.Equal(3, key.GetValue("LoadBehavior"));

                // The same path under LocalMachine is not found, which shows that lookups follow
                // BaseKey.
                RegKey.BaseKey = Registry.LocalMachine;
                Assert.False(RegKey.IsRegistryFolderExist(parent, name));

                RegKey.BaseKey = Registry.CurrentUser;
                Assert.True(RegKey.DelRegistryFolder(parent, name));
                Assert.False(RegKey.IsRegistryFolderExist(parent, name));
                Assert.False(RegKey.DelRegistryFolder(parent, name));
            }
            finally
            {
                // Restores LocalMachine, which the test treats as the default base key.
                RegKey.BaseKey = Registry.LocalMachine;
            }
        }

        [Fact]
        public void LoadDll_WritesTheSharpZipLibAssembly()
        {
            // LoadResourceDll writes relative to the current directory, so the test points that at
            // the temporary folder while it runs.
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                LoadDll.LoadResourceDll();
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
            // The written file must be byte-for-byte equal to the SharpZipLib assembly the tests
            // themselves load.
            Assert.Equal(File.ReadAllBytes(typeof(ZipEntry).Assembly.Location), File.ReadAllBytes(Path.Combine(folder, "ICSharpCode.SharpZipLib.dll")));
        }
    }
}
