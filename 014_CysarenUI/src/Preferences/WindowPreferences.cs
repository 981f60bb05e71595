#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Jam.IO;

#endregion

namespace Cysaren.UI.Preferences
{
    /// <summary>
    /// Base of the WPF and WinForms window preferences: keeps the location of each window, by its
    /// id, in one XML file in the user's local application data folder of the product
    /// (&lt;LocalApplicationData&gt;/&lt;company&gt;/&lt;product&gt;/WindowPreferences.xml). The
    /// subclasses turn a window into a <see cref="WindowLocation"/> and back, and fit it to the screen.
    /// </summary>
    public abstract class WindowPreferences
    {
        /// <summary>
        /// The id under which a window is stored when the caller names none.
        /// </summary>
        public const string DefaultWindowId = "MainWindow";

        private const string cFileName = "WindowPreferences.xml";

        private static readonly object sLock = new object();
        private static readonly XmlSerializer sSerializer = new XmlSerializer(typeof(List<WindowLocationEntry>));

        #region Properties

        /// <summary>
        /// The location read by the last LoadWindowLocation, or null when none was stored.
        /// </summary>
        public WindowLocation WindowLocation { get; set; }

        /// <summary>
        /// The file that holds the stored locations.
        /// </summary>
        protected static string PreferencesFile { get; private set; }

        #endregion

        #region Construction

        /// <summary>
        /// Sets the file the locations are kept in; called by the subclass constructors.
        /// </summary>
        protected void InitWindowPreferences()
        {
            if (PreferencesFile != null)
            {
                return;
            }
            PreferencesFile = Path.Combine(Paths.GetProductPath(Environment.SpecialFolder.LocalApplicationData), cFileName);
        }

        #endregion

        #region Load and save

        /// <summary>
        /// Reads the location stored for the default window id into <see cref="WindowLocation"/>.
        /// </summary>
        protected void LoadWindowLocation()
        {
            LoadWindowLocation(DefaultWindowId);
        }

        /// <summary>
        /// Reads the location stored for <paramref name="pWindowId"/> into <see cref="WindowLocation"/>;
        /// null when nothing is stored or the file cannot be read.
        /// </summary>
        protected void LoadWindowLocation(string pWindowId)
        {
            WindowLocation = null;
            foreach (WindowLocationEntry wEntry in ReadEntries())
            {
                if (string.Equals(wEntry.WindowId, pWindowId, StringComparison.Ordinal))
                {
                    WindowLocation = wEntry.Location;
                }
            }
        }

        /// <summary>
        /// Stores <paramref name="pWindowLocation"/> under the default window id.
        /// </summary>
        protected static void SaveWindowLocation(WindowLocation pWindowLocation)
        {
            SaveWindowLocation(pWindowLocation, DefaultWindowId);
        }

        /// <summary>
        /// Stores <paramref name="pWindowLocation"/> under <paramref name="pWindowId"/>, replacing the
        /// location stored before for that id. A file that cannot be written leaves the old locations.
        /// </summary>
        protected static void SaveWindowLocation(WindowLocation pWindowLocation, string pWindowId)
        {
            if (pWindowLocation == null || PreferencesFile == null)
            {
                return;
            }
            lock (sLock)
            {
                List<WindowLocationEntry> wEntries = ReadEntries();
                wEntries.RemoveAll(e => string.Equals(e.WindowId, pWindowId, StringComparison.Ordinal));
                wEntries.Add(new WindowLocationEntry { WindowId = pWindowId, Location = pWindowLocation });
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(PreferencesFile));
                    using (var wStream = new FileStream(PreferencesFile, FileMode.Create, FileAccess.Write))
                    {
                        sSerializer.Serialize(wStream, wEntries);
                    }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private static List<WindowLocationEntry> ReadEntries()
        {
            lock (sLock)
            {
                if (PreferencesFile == null || !File.Exists(PreferencesFile))
                {
                    return new List<WindowLocationEntry>();
                }
                try
                {
                    using (var wStream = new FileStream(PreferencesFile, FileMode.Open, FileAccess.Read))
                    {
                        return (List<WindowLocationEntry>) sSerializer.Deserialize(wStream) ?? new List<WindowLocationEntry>();
                    }
                }
                catch (Exception wException) when (wException is IOException || wException is UnauthorizedAccessException || wException is InvalidOperationException)
                {
                    // A damaged file is treated as empty; the next save writes it anew.
                    return new List<WindowLocationEntry>();
                }
            }
        }

        #endregion

        #region Fitting

        /// <summary>
        /// Clamps the height and width of <see cref="WindowLocation"/> to the screen.
        /// </summary>
        protected abstract void SizeToFit();

        /// <summary>
        /// Moves <see cref="WindowLocation"/> so that the window is on the screen.
        /// </summary>
        protected abstract void MoveIntoView();

        #endregion

        /// <summary>
        /// One stored window: its id and location.
        /// </summary>
        [Serializable]
        public class WindowLocationEntry
        {
            public string WindowId { get; set; }

            public WindowLocation Location { get; set; }
        }
    }
}
