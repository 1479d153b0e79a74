// Stand-in for the Windows Script Host shell (IWshRuntimeLibrary.WshShell) where the OS is not Windows:
// CreateShortcut gives a shortcut whose Save writes a desktop-entry file at FullName.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string percorso) { return new Collegamento(percorso); }
    }

    public class Collegamento : IWshShortcut
    {
        public Collegamento(string percorso) { FullName = percorso; }
        public string FullName { get; }
        public string IconLocation { get; set; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save()
        {
            File.WriteAllText(FullName, "[Desktop Entry]\nType=Application\nName=" + Path.GetFileNameWithoutExtension(FullName)
                + "\nExec=mono \"" + TargetPath + "\"\nPath=" + WorkingDirectory + "\nIcon=" + IconLocation + "\n");
        }
    }
}
