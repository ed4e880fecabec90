/*
 * Builds an in-memory lookup table that maps string keys to FileTypeInfo records. One dictionary
 * holds two kinds of entry: a few German dialog texts keyed by the constants in the nested ID
 * class, and several hundred file-extension entries keyed by a lowercase extension with its
 * leading dot. The constructor creates the dictionary, adds the dialog texts and then calls
 * Add_all_file_types, so the table is complete as soon as an instance exists. Callers then read
 * the public Data dictionary directly; the class offers no other way to query it.
 */
using Models;
using System;
using System.Collections.Generic;

namespace LongTermArchive
{
    /// <summary>
    /// Only the shape of a key tells the two groups apart. Every extension key starts with a dot
    /// and no ID constant does, so a dialog key can never collide with an extension key. Nothing in
    /// the class changes the table after construction, so a single instance can serve every lookup
    /// unless a caller edits Data directly.
    /// </summary>
    public class HelpTexts
    {
        /// <summary>
        /// The private setter stops other classes from replacing the dictionary. The dictionary
        /// object itself is still handed out by reference, so any caller can add, remove or
        /// overwrite entries, and every holder of the same instance sees the change. Keys use the
        /// default string comparer, which is ordinal and case-sensitive: ".mp3" matches, but ".MP3"
        /// and "mp3" do not. Reading a missing key through the indexer throws KeyNotFoundException,
        /// while TryGetValue returns false.
        /// </summary>
        public Dictionary<string, FileTypeInfo> Data { get; private set; }

        /// <summary>
        /// Gathers the dialog-entry keys so callers can write HelpTexts.ID.INTRODUCTION instead of
        /// repeating string literals. Each value equals its own name and has no leading dot, which
        /// keeps it apart from the extension keys. Because the members are const, their values are
        /// copied into calling assemblies at compile time, so changing one also requires
        /// recompiling those callers.
        /// </summary>
        public class ID
        {
            /// <summary>
            /// Key of the text for the first program start. That text asks the user to set an
            /// archive folder through the gear symbol and then start the analysis.
            /// </summary>
            public const string INTRODUCTION = "INTRODUCTION";
            /// <summary>
            /// The text stored under this key contains the composite-format placeholders {0} and
            /// {1}. By its wording, {0} is the installed version and {1} the available one, so it
            /// has to pass through string.Format with two arguments. Any literal brace added to
            /// that text would then have to be doubled.
            /// </summary>
            public const string UPDATEAVAILABLE = "UPDATEAVAILABLE";
            /// <summary>
            /// Key of the text shown once the archive analysis has finished. That text describes
            /// the file-type list and its recommendation column.
            /// </summary>
            public const string ANALYSISDONE = "ANALYSISDONE";
            public const string EXTENSION = "EXTENSION";
            /// <summary>
            /// Key of an entry whose whole text is the single word "Frage".
            /// </summary>
            public const string QUESTION = "QUESTION";
            /// <summary>
            /// Key of the text offering several archive source folders. That text ends in a yes/no
            /// question.
            /// </summary>
            public const string MULTIPLEARCHIVEFOLDERS = "MULTIPLEARCHIVEFOLDERS";
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key. Construction therefore
        /// succeeds only if all keys across both groups are distinct. Adding an extension twice, or
        /// an ID value equal to an extension, makes every new HelpTexts fail here rather than at
        /// lookup.
        /// </summary>
        public HelpTexts()
        {
            // The dictionary must exist before anything else runs. The Add calls below and
            // Add_all_file_types both write into Data, and calling Add on an unassigned property
            // would throw NullReferenceException.
            Data = new Dictionary<string, FileTypeInfo>();
            // Dialog entries reuse the FileTypeInfo shape: the first argument is ".mp3", the next
            // three are empty, and the message goes in the fifth argument. That is the same slot
            // that holds the recommendation phrase in extension entries. The ".mp3" inside this
            // record does not make the entry reachable under the key ".mp3"; only the ID key finds
            // it. Lines are separated with "\r\n".
            Data.Add(ID.INTRODUCTION, new FileTypeInfo(".mp3", "", "", "", "Dies ist der erste Programmstart.\r\nLegen Sie bitte zuerst einen Ihrer Archivordner fest.\r\nKlicken Sie hierzu auf das Zahnradsymbol und geben den Archivorder (Quelle) mit Ihren Dateien ein.\r\nKlicken Sie dann auf Analyse.\r\nSie finden dann mehr notwendige Informationen über den Info-Button.\r\n"));
            // Formatting this text with two arguments a and b places a after "Sie haben Version"
            // and b after "Verfügbar ist". The doubled "\r\n\r\n" sequences put a blank line
            // before the version block, after it, and after the closing question.
            Data.Add(ID.UPDATEAVAILABLE, new FileTypeInfo(".mp3", "", "", "", "Ein Update ist verfügbar.\r\n\r\nSie haben Version {0}.\r\nVerfügbar ist {1}.\r\n\r\nWollen Sie das neueste Update laden?\r\n\r\n"));
            // This text points to recommendations in the last column. In the extension entries,
            // the fifth argument carries recommendation phrases such as "behalten." or "in mp3
            // konvertieren.".
            Data.Add(ID.ANALYSISDONE, new FileTypeInfo(".mp3", "", "", "", "Die Analyse ihres Archivs ist beendet.\r\nSie sehen in der rechten Liste die vorkommenden Dateitypen.\r\nBeachten Sie die Empfehlungen für die Langzeitspeicherung in der letzten Spalte.\r\nWenn Sie rechts eine Zeile anklicken, sehen sie links alle Dateien.\r\n"));
            // Unlike the other dialog entries, this message is a single short word with no line
            // breaks.
            Data.Add(ID.QUESTION, new FileTypeInfo(".mp3", "", "", "", "Frage"));
            // The message contains a doubled "\r\n", which leaves a blank line before the final
            // yes/no question.
            Data.Add(ID.MULTIPLEARCHIVEFOLDERS, new FileTypeInfo(".mp3", "", "", "", "Hiermit können Sie mehrere Order festlegen, \r\ndie Ihr Archiv darstellen.\r\nWenn Ja, werden Sie auf erweiterte Einstellungen weitergeleitet. \r\nDort können Sie mehrere Archivordner als Quelle eingeben.\r\n\r\nWollen Sie mehrere Archivordner festlegen?"));
            // This must run after Data is created. Because it is called only here, each instance
            // receives the extension entries exactly once; a second call on the same instance
            // would throw at the first repeated key.
            Add_all_file_types();
        }


        /// <summary>
        /// Adds one entry per extension, keyed by the lowercase extension with its leading dot. The
        /// key is written twice, once as the dictionary key and once as the first FileTypeInfo
        /// argument, so a new or edited entry must change both together. The next arguments are a
        /// kind description, a third text that is "diverse" for most entries, the value "ja" or
        /// "nein", and a recommendation phrase. Most recommendations say "behalten"; the others
        /// name a target format for conversion.
        /// </summary>
        private void Add_all_file_types()
        {     
            // In this audio run, mp3 and wav are kept and marked "ja". Lossy wma and ogg are
            // advised toward mp3, and lossless flac toward wav; all three are marked "nein".
            Data.Add(".mp3", new FileTypeInfo(".mp3", "Musik (verlustbehaftet komprimiert)", "diverse", "ja", "behalten."));
            Data.Add(".wma", new FileTypeInfo(".wma", "Musik (verlustbehaftet komprimiert)", "Microsoft", "nein", "in mp3 konvertieren."));
            Data.Add(".flac", new FileTypeInfo(".flac", "Musik (verlustfrei)", "diverse", "nein", "in wav konvertieren."));
            Data.Add(".ogg", new FileTypeInfo(".ogg", "Musik (verlustbehaftet komprimiert)", "diverse", "nein", "in mp3 konvertieren."));
            Data.Add(".wav", new FileTypeInfo(".wav", "Musik (unkomprimiert)", "diverse", "ja", "behalten."));
            // Most formats named as conversion targets elsewhere, such as pdf, mp3, mp4, jpg, wav
            // and zip, are themselves entries marked "ja" and "behalten". The docx target is the
            // exception, marked "nein".
            Data.Add(".pdf", new FileTypeInfo(".pdf", "PDF", "diverse", "ja", "behalten."));
            Data.Add(".peak", new FileTypeInfo(".peak", "Cubase-Datei", "Steinberg", "nein", "behalten."));
            Data.Add(".db", new FileTypeInfo(".db", "Datenbank", "diverse", "nein", "behalten."));
            // ".xml" has the same kind text as ".db" but carries "ja" where ".db" has "nein". The
            // kind text alone therefore cannot tell these two entries apart.
            Data.Add(".xml", new FileTypeInfo(".xml", "Datenbank", "diverse", "ja", "behalten."));
            // ".gif" is advised toward JPG and marked "nein", the same treatment later given to
            // ".tif", ".tiff" and ".ico".
            Data.Add(".gif", new FileTypeInfo(".gif", "Bild (verlustbehaftet)", "diverse", "nein", "in JPG konvertieren."));
            Data.Add(".ini", new FileTypeInfo(".ini", "Einstellungen", "diverse", "nein", "behalten."));
            // ".docx" and ".xlsx" get a single PDF advice. ".doc" and ".xls" get two sentences in
            // one string, one for later editing and one for viewing, so whatever shows the
            // recommendation receives both sentences together.
            Data.Add(".docx", new FileTypeInfo(".docx", "Office-Dokument", "Microsoft", "nein", "Zum reinen Ansehen in PDF konvertieren."));
            Data.Add(".xlsx", new FileTypeInfo(".xlsx", "Office-Kalkulation", "Microsoft", "nein", "Zum reinen Ansehen in PDF konvertieren."));
            Data.Add(".doc", new FileTypeInfo(".doc", "Office-Dokument", "Microsoft", "nein", "Zur späteren Bearbeitung in DOCX oder ODT konvertieren. Zum reinen Ansehen in PDF konvertieren."));
            Data.Add(".xls", new FileTypeInfo(".xls", "Office-Kalkulation", "Microsoft", "nein", "Zur späteren Bearbeitung in XLSX oder ODT konvertieren. Zum reinen Ansehen in PDF konvertieren."));
            Data.Add(".mp4", new FileTypeInfo(".mp4", "Video", "diverse", "ja", "behalten."));
            Data.Add(".txt", new FileTypeInfo(".txt", "Textdatei", "diverse", "ja", "behalten."));
            // Trailing punctuation varies between recommendation strings: ".txt" stores
            // "behalten." with a period and ".csv" stores "behalten" without. Exact string
            // comparison, for example when grouping types by recommendation, treats these as two
            // different values.
            Data.Add(".csv", new FileTypeInfo(".csv", "Textdatei", "diverse", "ja", "behalten"));
            // ".jpg" and ".jpeg" are separate keys with identical data, as are ".tif"/".tiff",
            // ".htm"/".html", ".mpeg"/".mpg" and ".yml"/".yaml". The dictionary has no aliasing,
            // so editing one entry leaves its twin unchanged.
            Data.Add(".jpg", new FileTypeInfo(".jpg", "Bild (verlustbehaftet komprimiert)", "diverse", "ja", "behalten."));
            Data.Add(".jpeg", new FileTypeInfo(".jpeg", "Bild (verlustbehaftet komprimiert)", "diverse", "ja", "behalten."));
            Data.Add(".png", new FileTypeInfo(".png", "Bild (verlustfrei)", "diverse", "ja", "behalten"));
            Data.Add(".pcx", new FileTypeInfo(".pcx", "Bild (verlustfrei)", "diverse", "ja", "behalten"));
            // ".bmp" is kept with "ja". Unlike its neighbours, the same string also suggests
            // converting to JPG to save space.
            Data.Add(".bmp", new FileTypeInfo(".bmp", "Bild (verlustfrei)", "Microsoft", "ja", "behalten. Um Platz zu sparen, in JPG konvertieren"));
            Data.Add(".tif", new FileTypeInfo(".tif", "Bild (verlustfrei)", "diverse", "nein", "in JPG konvertieren"));
            Data.Add(".tiff", new FileTypeInfo(".tiff", "Bild (verlustfrei)", "diverse", "nein", "in JPG konvertieren"));
            // ".exe" and ".dll" are kept but marked "nein", the pairing used by most program and
            // binary entries below.
            Data.Add(".exe", new FileTypeInfo(".exe", "Programm", "diverse", "nein", "behalten"));
            Data.Add(".dll", new FileTypeInfo(".dll", "Programm", "diverse", "nein", "behalten"));
            // Among ".wmv", ".mov", ".mpeg" and ".mpg", every entry is advised toward mp4 and
            // marked "nein". Only ".mp4" above is kept with "ja".
            Data.Add(".wmv", new FileTypeInfo(".wmv", "Video", "Microsoft", "nein", "in mp4 konvertieren"));
            Data.Add(".mov", new FileTypeInfo(".mov", "Video", "diverse", "nein", "in mp4 konvertieren"));
            Data.Add(".mpeg", new FileTypeInfo(".mpeg", "Video", "diverse", "nein", "in mp4 konvertieren"));
            Data.Add(".mpg", new FileTypeInfo(".mpg", "Video", "diverse", "nein", "in mp4 konvertieren"));
            // The DVD parts ".vob" and ".ifo" are both kept with "ja", unlike the other video
            // containers around them.
            Data.Add(".vob", new FileTypeInfo(".vob", "DVD-Video", "diverse", "ja", "behalten"));
            Data.Add(".ifo", new FileTypeInfo(".ifo", "DVD-Video", "diverse", "ja", "behalten"));
            Data.Add(".bak", new FileTypeInfo(".bak", "Backup-Datei", "diverse", "nein", "behalten"));
            Data.Add(".htm", new FileTypeInfo(".htm", "HTML-Datei (Text&Bild)", "diverse", "ja", "behalten"));
            // The ".avi" recommendation opens with "Empfehlung:" and gives its reason in the same
            // string. It reads longer than the terse phrases of most other entries.
            Data.Add(".avi", new FileTypeInfo(".avi", "Video (diverse Formate)", "diverse", "nein", "Empfehlung: In mp4 konvertieren, da es sehr viele verschiedene AVI-Typen gibt"));
            Data.Add(".html", new FileTypeInfo(".html", "HTML-Datei (Text&Bild)", "diverse", "ja", "behalten"));
            Data.Add(".nfo", new FileTypeInfo(".nfo", "Info-Datei", "diverse", "ja", "behalten"));
            Data.Add(".m3u", new FileTypeInfo(".m3u", "Playlist", "diverse", "nein", "behalten"));
            // ".zip" and ".rar" are kept with a parenthetical note about removing any encryption.
            // ".7z" carries the same note but is advised toward ZIP.
            Data.Add(".zip", new FileTypeInfo(".zip", "Archiv (i.d.R. komprimiert)", "diverse", "ja", "behalten. (evtl. vorhandene Verschlüsselung entfernen"));
            Data.Add(".tar", new FileTypeInfo(".tar", "Archiv (unkomprimiert)", "diverse", "ja", "behalten"));
            Data.Add(".gz", new FileTypeInfo(".gz", "Archiv (komprimiert)", "diverse", "ja", "behalten"));
            Data.Add(".rar", new FileTypeInfo(".rar", "Komprimiertes Archiv", "diverse", "ja", "behalten (evtl. vorhandene Verschlüsselung entfernen"));
            Data.Add(".7z", new FileTypeInfo(".7z", "Komprimiertes Archiv", "diverse", "ja", "in ZIP konvertieren (evtl. vorhandene Verschlüsselung entfernen"));
            // ".one" and ".onetoc2" share the two-sentence editing/viewing advice used for ".doc".
            Data.Add(".one", new FileTypeInfo(".one", "OneNote Notizbuch-Datei", "Microsoft", "nein", "Zur späteren Bearbeitung in DOCX oder ODT konvertieren. Zum reinen Ansehen in PDF konvertieren"));
            Data.Add(".onetoc2", new FileTypeInfo(".onetoc2", "OneNote Notizbuch-Datei", "Microsoft", "nein", "Zur späteren Bearbeitung in DOCX oder ODT konvertieren. Zum reinen Ansehen in PDF konvertieren"));
            // ".pspimage" is to stay unchanged for editing and be converted to PDF for viewing. A
            // parenthetical note says the maker's program is needed.
            Data.Add(".pspimage", new FileTypeInfo(".pspimage", "Bild", "Corel", "nein", "Zur späteren Bearbeitung so lassen, zum reinen Ansehen in PDF konvertieren. (Herstellerprogramm erforderlich)"));
            Data.Add(".sfv", new FileTypeInfo(".sfv", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".bup", new FileTypeInfo(".bup", "Backup-Datei", "diverse", "nein", "behalten"));
            Data.Add(".swf", new FileTypeInfo(".swf", "Flash-Datei", "Adobe", "nein", "behalten"));
            // ".pps" and ".ppt" are advised toward PDF, as is ".pptx" further down.
            Data.Add(".pps", new FileTypeInfo(".pps", "Präsentation", "Microsoft", "nein", "in PDF konvertieren"));
            Data.Add(".ppt", new FileTypeInfo(".ppt", "Präsentation", "Microsoft", "nein", "in PDF konvertieren"));
            // This recommendation writes the target in capitals ("MP3"), while ".wma" and ".ogg"
            // write "mp3". Exact comparison of recommendation strings treats the two spellings as
            // different values.
            Data.Add(".m4a", new FileTypeInfo(".m4a", "Audiodatei", "diverse", "nein", "in MP3 konvertieren"));
            Data.Add(".opa", new FileTypeInfo(".opa", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mht", new FileTypeInfo(".mht", "HTML-Datei", "diverse", "nein", "behalten"));
            Data.Add(".tmp", new FileTypeInfo(".tmp", "Temporäre Datei", "diverse", "nein", "behalten"));
            Data.Add(".cpr", new FileTypeInfo(".cpr", "Cubase Projektdatei", "Steinberg", "nein", "behalten"));
            Data.Add(".js", new FileTypeInfo(".js", "Quelltext (Javascript)", "diverse", "ja", "behalten"));
            Data.Add(".css", new FileTypeInfo(".css", "Quelltext (CSS)", "diverse", "ja", "behalten"));
            Data.Add(".cdg", new FileTypeInfo(".cdg", "CD Bilddatei", "diverse", "nein", "behalten"));
            Data.Add(".xsl", new FileTypeInfo(".xsl", "XML style sheet", "diverse", "ja", "behalten"));
            Data.Add(".lnk", new FileTypeInfo(".lnk", "Verknüpfung", "Microsoft", "nein", "behalten"));
            // ".h", ".c", ".cpp", ".hpp" and ".cs" all carry "Quelltext", "ja" and "behalten",
            // matching ".js" and ".css" above.
            Data.Add(".h", new FileTypeInfo(".h", "Quelltext (C)", "diverse", "ja", "behalten"));
            Data.Add(".c", new FileTypeInfo(".c", "Quelltext (C)", "diverse", "ja", "behalten"));
            Data.Add(".cpp", new FileTypeInfo(".cpp", "Quelltext (C++)", "diverse", "ja", "behalten"));
            Data.Add(".hpp", new FileTypeInfo(".hpp", "Quelltext (C++)", "diverse", "ja", "behalten"));
            Data.Add(".cs", new FileTypeInfo(".cs", "Quelltext (C#)", "diverse", "ja", "behalten"));
            // ".o" is marked "nein" even though its kind text ties it to C sources.
            Data.Add(".o", new FileTypeInfo(".o", "Zwischendatei aus Quelltext (C)", "diverse", "nein", "behalten"));
            Data.Add(".pdb", new FileTypeInfo(".pdb", "Debuginformationen", "Microsoft", "nein", "behalten"));
            Data.Add(".hex", new FileTypeInfo(".hex", "Binärdatei", "diverse", "ja", "behalten"));
            Data.Add(".cat", new FileTypeInfo(".cat", "Katalogdatei", "Microsoft", "nein", "behalten"));
            Data.Add(".prproj", new FileTypeInfo(".prproj", "Premiere Pro Projekt", "Adobe", "nein", "behalten"));
            Data.Add(".bin", new FileTypeInfo(".bin", "Binärdatei", "diverse", "nein", "behalten"));       
            // ".bat" and ".cmd" are marked "ja", while ".exe" above, also a program entry, is
            // marked "nein".
            Data.Add(".bat", new FileTypeInfo(".bat", "Programm (Batchdatei)", "Microsoft", "ja", "behalten"));
            Data.Add(".cmd", new FileTypeInfo(".cmd", "Programm (Batchdatei)", "Microsoft", "ja", "behalten"));
            // ".vsd" and ".msg" are advised toward PDF.
            Data.Add(".vsd", new FileTypeInfo(".vsd", "Zeichnung", "Microsoft", "nein", "in PDF konvertieren"));
            Data.Add(".msg", new FileTypeInfo(".msg", "Outlook Mail message", "Microsoft", "nein", "in PDF konvertieren"));
            Data.Add(".inf", new FileTypeInfo(".inf", "Infodatei", "diverse", "ja", "behalten"));
            Data.Add(".idx", new FileTypeInfo(".idx", "Indexdatei", "diverse", "nein", "behalten"));
            Data.Add(".msi", new FileTypeInfo(".msi", "Installer", "Microsoft", "nein", "behalten"));
            Data.Add(".cab", new FileTypeInfo(".cab", "Installer", "Microsoft", "nein", "behalten"));
            Data.Add(".md5", new FileTypeInfo(".md5", "Prüfsummendatei", "diverse", "ja", "behalten"));
            Data.Add(".map", new FileTypeInfo(".map", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".lang", new FileTypeInfo(".lang", "Binärdatei", "diverse", "nein", "behalten"));
            // The key ".ds_store" is lowercase. A file named ".DS_Store" yields the extension
            // ".DS_Store" from Path.GetExtension, which matches only after the caller lowercases
            // it.
            Data.Add(".ds_store", new FileTypeInfo(".ds_store", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nki", new FileTypeInfo(".nki", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ico", new FileTypeInfo(".ico", "Bilddatei", "diverse", "nein", "in JPG konvertieren"));
            Data.Add(".chm", new FileTypeInfo(".chm", "Hilfedatei (compressed HTML)", "diverse", "ja", "behalten"));
            Data.Add(".pdx", new FileTypeInfo(".pdx", "Acrobat Index File", "Adobe", "nein", "behalten"));
            Data.Add(".imz", new FileTypeInfo(".imz", "WinImage Compressed Disk Image", "Gilles Vollant", "nein", "behalten"));
            Data.Add(".pfb", new FileTypeInfo(".pfb", "Printer Font Binary File", "Adobe", "nein", "behalten"));
            Data.Add(".pfm", new FileTypeInfo(".pfm", "Printer Font Metrics File", "Adobe", "nein", "behalten"));
            Data.Add(".sh", new FileTypeInfo(".sh", "Bash Shellskript", "diverse", "ja", "behalten"));
            Data.Add(".ptb", new FileTypeInfo(".ptb", "Power tab file", "Tux guitar", "nein", "behalten"));
            Data.Add(".mid", new FileTypeInfo(".mid", "Midi file", "diverse", "ja", "behalten"));
            // From here most entries repeat the same four values: "Binärdatei", "diverse", "nein"
            // and "behalten". A lookup for any of them returns identical descriptive text; only
            // the key differs.
            Data.Add(".deu", new FileTypeInfo(".deu", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".fon", new FileTypeInfo(".fon", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".api", new FileTypeInfo(".api", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ttf", new FileTypeInfo(".ttf", "Zeichensatz (Truetype)", "diverse", "nein", "behalten"));
            Data.Add(".sys", new FileTypeInfo(".sys", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cue", new FileTypeInfo(".cue", "Binärdatei", "diverse", "nein", "behalten"));
            // ".rtf" is marked "ja" but is still advised toward PDF, one of the few entries
            // pairing "ja" with a conversion.
            Data.Add(".rtf", new FileTypeInfo(".rtf", "Office-Dokument (Rich text format)", "Microsoft", "ja", "in PDF konvertieren"));
            Data.Add(".wld", new FileTypeInfo(".wld", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ddd", new FileTypeInfo(".ddd", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".did", new FileTypeInfo(".did", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pdd", new FileTypeInfo(".pdd", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dat", new FileTypeInfo(".dat", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".thmx", new FileTypeInfo(".thmx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ima", new FileTypeInfo(".ima", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pls", new FileTypeInfo(".pls", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mpe", new FileTypeInfo(".mpe", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".crt", new FileTypeInfo(".crt", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".plist", new FileTypeInfo(".plist", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cld", new FileTypeInfo(".cld", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".jbf", new FileTypeInfo(".jbf", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nupkg", new FileTypeInfo(".nupkg", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".plc", new FileTypeInfo(".plc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".stp", new FileTypeInfo(".stp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".htc", new FileTypeInfo(".htc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".tab", new FileTypeInfo(".tab", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nra", new FileTypeInfo(".nra", "Binärdatei", "Nero AG", "nein", "behalten"));
            Data.Add(".pek", new FileTypeInfo(".pek", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".trn", new FileTypeInfo(".trn", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".asx", new FileTypeInfo(".asx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nkm", new FileTypeInfo(".nkm", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".hlp", new FileTypeInfo(".hlp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".obj", new FileTypeInfo(".obj", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".msu", new FileTypeInfo(".msu", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".psp", new FileTypeInfo(".psp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".aps", new FileTypeInfo(".aps", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".u24", new FileTypeInfo(".u24", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".u25", new FileTypeInfo(".u25", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".olb", new FileTypeInfo(".olb", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".flv", new FileTypeInfo(".flv", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nuspec", new FileTypeInfo(".nuspec", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cnt", new FileTypeInfo(".cnt", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".vbx", new FileTypeInfo(".vbx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cobra", new FileTypeInfo(".cobra", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".htv", new FileTypeInfo(".htv", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mat", new FileTypeInfo(".mat", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ocx", new FileTypeInfo(".ocx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".arc", new FileTypeInfo(".arc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cfa", new FileTypeInfo(".cfa", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".icns", new FileTypeInfo(".icns", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".afm", new FileTypeInfo(".afm", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".lib", new FileTypeInfo(".lib", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".com", new FileTypeInfo(".com", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dsw", new FileTypeInfo(".dsw", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ncb", new FileTypeInfo(".ncb", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".opt", new FileTypeInfo(".opt", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".resx", new FileTypeInfo(".resx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ram", new FileTypeInfo(".ram", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mpc", new FileTypeInfo(".mpc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nam", new FileTypeInfo(".nam", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nru", new FileTypeInfo(".nru", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".strings", new FileTypeInfo(".strings", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".export", new FileTypeInfo(".export", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".res", new FileTypeInfo(".res", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".rpt", new FileTypeInfo(".rpt", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".prj", new FileTypeInfo(".prj", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ex_", new FileTypeInfo(".ex_", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dsp", new FileTypeInfo(".dsp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".key", new FileTypeInfo(".key", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".boo", new FileTypeInfo(".boo", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".bridgesort", new FileTypeInfo(".bridgesort", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nib", new FileTypeInfo(".nib", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".fileloc", new FileTypeInfo(".fileloc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cnx", new FileTypeInfo(".cnx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".psd", new FileTypeInfo(".psd", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".vcf", new FileTypeInfo(".vcf", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pfx", new FileTypeInfo(".pfx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dof", new FileTypeInfo(".dof", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dpr", new FileTypeInfo(".dpr", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".usblog", new FileTypeInfo(".usblog", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dos", new FileTypeInfo(".dos", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".original", new FileTypeInfo(".original", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".td0", new FileTypeInfo(".td0", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".alt", new FileTypeInfo(".alt", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".properties", new FileTypeInfo(".properties", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".img", new FileTypeInfo(".img", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pnproj", new FileTypeInfo(".pnproj", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pui", new FileTypeInfo(".pui", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".me", new FileTypeInfo(".me", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".sln", new FileTypeInfo(".sln", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".vcproj", new FileTypeInfo(".vcproj", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".user", new FileTypeInfo(".user", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".gpx", new FileTypeInfo(".gpx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".wpl", new FileTypeInfo(".wpl", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".themepack", new FileTypeInfo(".themepack", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".bon", new FileTypeInfo(".bon", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nsd", new FileTypeInfo(".nsd", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pem", new FileTypeInfo(".pem", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nri", new FileTypeInfo(".nri", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".hdp", new FileTypeInfo(".hdp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".f4v", new FileTypeInfo(".f4v", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nks", new FileTypeInfo(".nks", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ma2", new FileTypeInfo(".ma2", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".lng", new FileTypeInfo(".lng", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".rsd", new FileTypeInfo(".rsd", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".rst", new FileTypeInfo(".rst", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".stc", new FileTypeInfo(".stc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".syd", new FileTypeInfo(".syd", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".apl", new FileTypeInfo(".apl", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mmm", new FileTypeInfo(".mmm", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dmg", new FileTypeInfo(".dmg", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".eye", new FileTypeInfo(".eye", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pgp", new FileTypeInfo(".pgp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".spk", new FileTypeInfo(".spk", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".jog", new FileTypeInfo(".jog", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ape", new FileTypeInfo(".ape", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pk", new FileTypeInfo(".pk", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nzb", new FileTypeInfo(".nzb", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".downloading", new FileTypeInfo(".downloading", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".onepkg", new FileTypeInfo(".onepkg", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".onebackupconstruction", new FileTypeInfo(".onebackupconstruction", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".p12", new FileTypeInfo(".p12", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".asp", new FileTypeInfo(".asp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dcu", new FileTypeInfo(".dcu", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dfm", new FileTypeInfo(".dfm", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mac", new FileTypeInfo(".mac", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".sym", new FileTypeInfo(".sym", "Binärdatei", "diverse", "nein", "behalten"));
            // Like its generic neighbours, this entry carries "Binärdatei", "nein" and "behalten".
            Data.Add(".py", new FileTypeInfo(".py", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".acf", new FileTypeInfo(".acf", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".fit", new FileTypeInfo(".fit", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".gdf", new FileTypeInfo(".gdf", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".hif", new FileTypeInfo(".hif", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".jam", new FileTypeInfo(".jam", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".jbc", new FileTypeInfo(".jbc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mmf", new FileTypeInfo(".mmf", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ndb", new FileTypeInfo(".ndb", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pin", new FileTypeInfo(".pin", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pof", new FileTypeInfo(".pof", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".scf", new FileTypeInfo(".scf", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".snf", new FileTypeInfo(".snf", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".lin", new FileTypeInfo(".lin", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".win", new FileTypeInfo(".win", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mft", new FileTypeInfo(".mft", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ver", new FileTypeInfo(".ver", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".linux", new FileTypeInfo(".linux", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".neu", new FileTypeInfo(".neu", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".bz2", new FileTypeInfo(".bz2", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".chk", new FileTypeInfo(".chk", "Binärdatei", "diverse", "nein", "behalten"));
            // ".gitignore", ".htaccess" and similar keys are whole dot-file names.
            // Path.GetExtension(".gitignore") returns ".gitignore", the full name, so such files
            // are found under these keys when a caller uses that method.
            Data.Add(".gitignore", new FileTypeInfo(".gitignore", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".xz", new FileTypeInfo(".xz", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".desktop", new FileTypeInfo(".desktop", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".app", new FileTypeInfo(".app", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".jed", new FileTypeInfo(".jed", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pld", new FileTypeInfo(".pld", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".am", new FileTypeInfo(".am", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".suo", new FileTypeInfo(".suo", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ils", new FileTypeInfo(".ils", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pkr", new FileTypeInfo(".pkr", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".skr", new FileTypeInfo(".skr", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".shs", new FileTypeInfo(".shs", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".shw", new FileTypeInfo(".shw", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".deskthemepack", new FileTypeInfo(".deskthemepack", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".csproj", new FileTypeInfo(".csproj", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".settings", new FileTypeInfo(".settings", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".def", new FileTypeInfo(".def", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".class", new FileTypeInfo(".class", "Binärdatei", "diverse", "nein", "behalten"));
            // ".java" differs from the generic run only in its kind text, "Quelltext"; its flag
            // and recommendation stay "nein" and "behalten".
            Data.Add(".java", new FileTypeInfo(".java", "Quelltext", "diverse", "nein", "behalten"));
            Data.Add(".stichworte", new FileTypeInfo(".stichworte", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ace", new FileTypeInfo(".ace", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".c00", new FileTypeInfo(".c00", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dl_", new FileTypeInfo(".dl_", "Binärdatei", "diverse", "nein", "behalten"));
            // Numeric suffixes are plain string keys. "x.1" looks up ".1" and "x.001" looks up
            // ".001"; ".01" matches neither, since no numeric parsing takes place.
            Data.Add(".1", new FileTypeInfo(".1", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".id", new FileTypeInfo(".id", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ins", new FileTypeInfo(".ins", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".iss", new FileTypeInfo(".iss", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pkg", new FileTypeInfo(".pkg", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".prf", new FileTypeInfo(".prf", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".manifest", new FileTypeInfo(".manifest", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mst", new FileTypeInfo(".mst", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dpc", new FileTypeInfo(".dpc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".air", new FileTypeInfo(".air", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".gadget", new FileTypeInfo(".gadget", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cpl", new FileTypeInfo(".cpl", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".gid", new FileTypeInfo(".gid", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".ndx", new FileTypeInfo(".ndx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".frm", new FileTypeInfo(".frm", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".htaccess", new FileTypeInfo(".htaccess", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cabundle", new FileTypeInfo(".cabundle", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cer", new FileTypeInfo(".cer", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".vxd", new FileTypeInfo(".vxd", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".001", new FileTypeInfo(".001", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".clw", new FileTypeInfo(".clw", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".plg", new FileTypeInfo(".plg", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".rc2", new FileTypeInfo(".rc2", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".pdg", new FileTypeInfo(".pdg", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".m2v", new FileTypeInfo(".m2v", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".xmpses", new FileTypeInfo(".xmpses", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".3gp", new FileTypeInfo(".3gp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".mxc2", new FileTypeInfo(".mxc2", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".gp5", new FileTypeInfo(".gp5", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".sol", new FileTypeInfo(".sol", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".rsrc", new FileTypeInfo(".rsrc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".xcconfig", new FileTypeInfo(".xcconfig", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".msp", new FileTypeInfo(".msp", "Binärdatei", "diverse", "nein", "behalten"));
            // ".jar" keeps the generic values but adds "(Java archive)" to its kind text.
            Data.Add(".jar", new FileTypeInfo(".jar", "Binärdatei (Java archive)", "diverse", "nein", "behalten"));
            Data.Add(".prop", new FileTypeInfo(".prop", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".nrg", new FileTypeInfo(".nrg", "Binärdatei", "diverse", "nein", "behalten"));
            // ".epub" is one of the few entries in this generic run with a conversion advice,
            // toward PDF.
            Data.Add(".epub", new FileTypeInfo(".epub", "Buch", "diverse", "nein", "in PDF konvertieren"));
            Data.Add(".tlb", new FileTypeInfo(".tlb", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".prc", new FileTypeInfo(".prc", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".dict", new FileTypeInfo(".dict", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".cmp", new FileTypeInfo(".cmp", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".lic", new FileTypeInfo(".lic", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".std", new FileTypeInfo(".std", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".syx", new FileTypeInfo(".syx", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".thd", new FileTypeInfo(".thd", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".deb", new FileTypeInfo(".deb", "Binärdatei", "diverse", "nein", "behalten"));
            Data.Add(".tbz", new FileTypeInfo(".tbz", "Binärdatei", "diverse", "nein", "behalten"));
            // From here entries return to specific kind texts, several in English. The displayed
            // kind descriptions therefore mix German and English.
            Data.Add(".abt", new FileTypeInfo(".abt", "Annotated Braille Text File", "diverse", "ja", "behalten"));
            Data.Add(".reg", new FileTypeInfo(".reg", "Registry File", "Microsoft", "ja", "behalten"));
            Data.Add(".wrk", new FileTypeInfo(".wrk", "Cakewalk Music Project", "Cakewalk", "nein", "behalten"));
            Data.Add(".ps1", new FileTypeInfo(".ps1", "Quelltext (Windows PowerShell Cmdlet File)", "diverse", "ja", "behalten"));
            Data.Add(".ppl", new FileTypeInfo(".ppl", "Free Pascal Dynamic Library", "diverse", "nein", "behalten"));
            Data.Add(".lst", new FileTypeInfo(".lst", "Liste", "diverse", "ja", "behalten"));
            Data.Add(".csh", new FileTypeInfo(".csh", "Photoshop Custom Shapes File", "Adobe", "nein", "behalten"));
            // ".mts" and the following video entries write "MP4" in capitals, while ".wmv" and
            // ".mov" write "mp4". Exact string comparison keeps the two spellings apart.
            Data.Add(".mts", new FileTypeInfo(".mts", "Video (AVCHD, BluRay discs)", "diverse", "nein", "in MP4 konvertieren"));
            Data.Add(".cnf", new FileTypeInfo(".cnf", "MySQL Configuration File", "diverse", "ja", "behalten"));
            Data.Add(".xmp", new FileTypeInfo(".xmp", "Extensible Metadata Platform File", "Adobe", "nein", "behalten"));
            Data.Add(".url", new FileTypeInfo(".url", "Internet-Verknüpfung", "diverse", "ja", "behalten"));
            Data.Add(".md", new FileTypeInfo(".md", "Markdown Textdatei", "diverse", "ja", "behalten"));
            Data.Add(".log", new FileTypeInfo(".log", "Protokolldatei", "diverse", "ja", "behalten"));
            Data.Add(".asm", new FileTypeInfo(".asm", "Quelltext (Assembler)", "diverse", "ja", "behalten"));
            Data.Add(".pptx", new FileTypeInfo(".pptx", "Powerpoint Präsentation", "Microsoft", "nein", "in PDF konvertieren"));
            Data.Add(".webm", new FileTypeInfo(".webm", "Video (komprimiert, VP8)", "diverse", "nein", "in MP4 konvertieren"));
            // ".iso" is kept and marked "ja".
            Data.Add(".iso", new FileTypeInfo(".iso", "Datenträgerabbild", "diverse", "ja", "behalten"));
            // ".aac" is advised toward MP3 and marked "nein", like ".m4a".
            Data.Add(".aac", new FileTypeInfo(".aac", "Advanced Audio Coding File", "diverse", "nein", "in MP3 konvertieren"));
            // ".mkv", ".webm" and ".m4v" are advised toward MP4 and marked "nein".
            Data.Add(".mkv", new FileTypeInfo(".mkv", "Video (Matroska Videodatei)", "diverse", "nein", "in MP4 konvertieren"));
            Data.Add(".tgz", new FileTypeInfo(".tgz", "Archiv gzip-Format", "diverse", "ja", "behalten"));
            Data.Add(".vsix", new FileTypeInfo(".vsix", "Visual Studio Extension", "Microsoft", "nein", "behalten"));
            Data.Add(".php", new FileTypeInfo(".php", "Quelltext (PHP)", "diverse", "ja", "behalten"));
            Data.Add(".config", new FileTypeInfo(".config", "Konfigurationsdatei", "diverse", "ja", "behalten"));
            Data.Add(".ino", new FileTypeInfo(".ino", "Quelltext (Arduino C)", "diverse", "ja", "behalten"));
            Data.Add(".diz", new FileTypeInfo(".diz", "Description in ZIP file", "diverse", "ja", "behalten"));
            // ".svg" leaves its fourth and fifth arguments empty. It yields empty strings where
            // other extension entries give "ja" or "nein" and a recommendation, so a branch on
            // "ja" or "nein" reaches neither case for it.
            Data.Add(".svg", new FileTypeInfo(".svg", "Scalable Vector Graphics File", "Adobe", "", ""));
            Data.Add(".phtml", new FileTypeInfo(".phtml", "PHP Webseite", "diverse", "ja", "behalten"));
            Data.Add(".cfg", new FileTypeInfo(".cfg", "Konfigurationsdatei", "diverse", "ja", "behalten"));
            Data.Add(".rc", new FileTypeInfo(".rc", "Quelltext (Resourcendatei)", "diverse", "ja", "behalten"));
            Data.Add(".inc", new FileTypeInfo(".inc", "Quelltext (include file)", "diverse", "ja", "behalten"));
            Data.Add(".kdbx", new FileTypeInfo(".kdbx", "KeePass Password Database", "KeePass", "nein", "behalten"));
            Data.Add(".plgx", new FileTypeInfo(".plgx", "Programmdatei (Keepass Plugin)", "KeePass", "nein", "behalten"));
            Data.Add(".m4v", new FileTypeInfo(".m4v", "Video (iTunes Video File)", "diverse", "nein", "in MP4 konvertieren"));
            Data.Add(".conf", new FileTypeInfo(".conf", "Konfigurationsdatei", "diverse", "ja", "behalten"));
            Data.Add(".sql", new FileTypeInfo(".sql", "Quelltext (SQL)", "diverse", "ja", "behalten"));
            Data.Add(".vbs", new FileTypeInfo(".vbs", "Quelltext (Visual Basic)", "diverse", "ja", "behalten"));
            // ".odt" is kept with "ja". ODT is also named as a target in the ".doc", ".xls" and
            // ".one" advice.
            Data.Add(".odt", new FileTypeInfo(".odt", "Textdokument (OpenDocument Text Document)", "diverse", "ja", "behalten"));
            Data.Add(".pas", new FileTypeInfo(".pas", "Quelltext (Pascal)", "diverse", "ja", "behalten"));
            Data.Add(".yml", new FileTypeInfo(".yml", "Konfigurationsdatei (yaml)", "diverse", "ja", "behalten"));
            Data.Add(".yaml", new FileTypeInfo(".yaml", "Konfigurationsdatei (yaml)", "diverse", "ja", "behalten"));
            Data.Add(".dot", new FileTypeInfo(".dot", "Dokumentenvorlage (Microsoft Word)", "Microsoft", "nein", "behalten"));
            Data.Add(".php3", new FileTypeInfo(".php3", "Quelltext (PHP)", "diverse", "ja", "behalten"));
            Data.Add(".eml", new FileTypeInfo(".eml", "Email", "diverse", "nein", "behalten"));
            // ".emf" is the last entry. A new extension can be appended after it, but only with a
            // key not already present, otherwise the constructor throws.
            Data.Add(".emf", new FileTypeInfo(".emf", "Enhanced Windows Metafile", "Microsoft", "nein", "behalten"));
        }
    }
}
