/*
 * Fixed texts used by the export code, one method per text, each returning the same literal on
 * every call. Several include Environment.NewLine, so their line endings follow the running
 * platform. They fall into log messages, profile keys and option names, file names and extensions
 * (some with the leading dot and some without), composite format strings and XML names.
 */
using System;

namespace App.Strings
{
    /// <summary>
    /// The texts of the export part: log lines, keys and names of profile properties, file
    /// names and extensions, formats of the fail log and of the text export, XML element names.
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString0() { return ": "; }
        internal static string GetString1() { return ""; }
        internal static string GetString16() { return "ExportRecursive"; }
        internal static string GetString17() { return "Item: "; }
        /// <summary>
        /// Message for an item that ran past its time limit.
        /// </summary>
        internal static string GetString18() { return "The item was not exported within the allowed time."; }
        /// <summary>
        /// Before-and-after pairs for each stage of handling one item, up to committing the
        /// exporter; each text ending in "ing" has a matching completed text.
        /// </summary>
        internal static string GetString19() { return "Processing item"; }
        internal static string GetString20() { return "Item processed"; }
        internal static string GetString21() { return "Storing item"; }
        internal static string GetString22() { return "Item stored"; }
        internal static string GetString23() { return "Getting attachments place"; }
        internal static string GetString24() { return "Attachments place got"; }
        internal static string GetString25() { return "Storing attachments"; }
        internal static string GetString26() { return "Attachments stored"; }
        internal static string GetString27() { return "Committing repository"; }
        internal static string GetString28() { return "Repository committed"; }
        internal static string GetString29() { return "Committing exporter"; }
        internal static string GetString30() { return "Exporter committed"; }
        internal static string GetString31() { return "CopyFailedTo"; }
        /// <summary>
        /// Extensions with the leading dot, unlike the format names docx and pdf further down.
        /// </summary>
        internal static string GetString32() { return ".msg"; }
        internal static string GetString33() { return ".eml"; }
        internal static string GetString34() { return "_"; }
        /// <summary>
        /// Fail-log formats: GetString35, GetString36 and GetString37 take one, two and three
        /// arguments; string.Format(GetString36(), "E", "R") gives "Error: E", a newline, "Reported
        /// as: R" and a newline.
        /// </summary>
        internal static string GetString35() { return "Error: {0}" + Environment.NewLine; }
        internal static string GetString36() { return "Error: {0}" + Environment.NewLine + "Reported as: {1}" + Environment.NewLine; }
        internal static string GetString37() { return "Error: {0}" + Environment.NewLine + "Reported as: {1}" + Environment.NewLine + "Then as: {2}" + Environment.NewLine; }
        /// <summary>
        /// One labelled field per line, each ending in a newline, so the lines can be appended one
        /// after another to build an entry.
        /// </summary>
        internal static string GetString38() { return "Source: {0}" + Environment.NewLine; }
        internal static string GetString39() { return "Copy: {0}" + Environment.NewLine; }
        internal static string GetString40() { return "Folder: {0}" + Environment.NewLine; }
        internal static string GetString41() { return "From: {0}" + Environment.NewLine; }
        internal static string GetString42() { return "To: {0}" + Environment.NewLine; }
        internal static string GetString43() { return "Subject: {0}" + Environment.NewLine; }
        internal static string GetString44() { return "Sent: {0}" + Environment.NewLine; }
        internal static string GetString45() { return "Received: {0}" + Environment.NewLine; }
        internal static string GetString46() { return "Size: {0}" + Environment.NewLine; }
        /// <summary>
        /// Bare file name with no directory part.
        /// </summary>
        internal static string GetString47() { return "ExportErrors.log"; }
        internal static string GetString48() { return "StopOnError"; }
        internal static string GetString49() { return ": "; }
        internal static string GetString50() { return Environment.NewLine; }
        internal static string GetString51() { return "ExportParallel"; }
        /// <summary>
        /// Joined in order with two counts, these read "Exported 3 of 10. ".
        /// </summary>
        internal static string GetString52() { return "Exported "; }
        internal static string GetString53() { return " of "; }
        internal static string GetString54() { return ". "; }
        /// <summary>
        /// Two-digit zero-padded fields: arguments 1, 5 and 9 give "01:05:09", while 125 stays
        /// "125" because padding never truncates.
        /// </summary>
        internal static string GetString55() { return "{0:00}:{1:00}:{2:00}"; }
        /// <summary>
        /// Three arguments: the item, then two values separated by a space.
        /// </summary>
        internal static string GetString56() { return "Item {0} done: {1} {2}"; }
        internal static string GetString58() { return "DoExport"; }
        internal static string GetString59() { return ":"; }
        internal static string GetString60() { return "Export started"; }
        /// <summary>
        /// Format names without a dot.
        /// </summary>
        internal static string GetString61() { return "docx"; }
        internal static string GetString62() { return "pdf"; }
        internal static string GetString63() { return "Finishing repository"; }
        internal static string GetString64() { return "Finishing exporter"; }
        internal static string GetString65() { return " export is not supported"; }
        internal static string GetString66() { return " store is not supported"; }
        internal static string GetString67() { return "Source format"; }
        internal static string GetString68() { return "FileNaming"; }
        internal static string GetString69() { return "DateSubject"; }
        internal static string GetString70() { return "Subject"; }
        internal static string GetString71() { return "Index"; }
        internal static string GetString72() { return "Grouping"; }
        /// <summary>
        /// Contains braces, so it must be used as plain text; given to string.Format as the format,
        /// it would throw FormatException.
        /// </summary>
        internal static string GetString73() { return "{Folder}"; }
        internal static string GetString74() { return "InvalidCharacters"; }
        internal static string GetString75() { return "Replace"; }
        internal static string GetString76() { return "Remove"; }
        internal static string GetString77() { return "FillString"; }
        internal static string GetString78() { return "Spaces"; }
        internal static string GetString79() { return "Keep"; }
        internal static string GetString80() { return "IndexFile"; }
        internal static string GetString81() { return "RootFolder"; }
        internal static string GetString82() { return "ZipFile"; }
        internal static string GetString83() { return "ZipLevel"; }
        internal static string GetString84() { return "None"; }
        internal static string GetString85() { return "Fastest"; }
        internal static string GetString86() { return "Normal"; }
        internal static string GetString87() { return "Maximum"; }
        internal static string GetString88() { return "ZipPassword"; }
        internal static string GetString89() { return "OnExistingFile"; }
        internal static string GetString90() { return "Rename"; }
        internal static string GetString91() { return "Skip"; }
        /// <summary>
        /// Bare file names; no directory is part of the text.
        /// </summary>
        internal static string GetString92() { return "ExportProfiles.xml"; }
        internal static string GetString93() { return "AttachmentFileTypes.xml"; }
        internal static string GetString108() { return "Encoding"; }
        internal static string GetString115() { return "ExportBody"; }
        internal static string GetString153() { return "Title"; }
        /// <summary>
        /// XML element and attribute names, all in lower case; XML names are case-sensitive, so
        /// changing the case would stop them matching existing files.
        /// </summary>
        internal static string GetString236() { return "attachments"; }
        internal static string GetString393() { return "items"; }
        internal static string GetString394() { return "item"; }
        internal static string GetString395() { return "attachment"; }
        internal static string GetString396() { return "name"; }
        internal static string GetString397() { return "size"; }
        internal static string GetString398() { return "ext"; }
        internal static string GetString399() { return "base64"; }
        internal static string GetString680() { return "mht"; }
        /// <summary>
        /// Status line with a single placeholder for the file.
        /// </summary>
        internal static string GetString690() { return "Current file: {0}"; }
        internal static string GetString692() { return ""; }
        /// <summary>
        /// Custom date format; "/" is replaced by the formatting culture's date separator, so a
        /// literal slash needs the invariant culture.
        /// </summary>
        internal static string GetString694() { return "MM/dd/yyyy"; }
        /// <summary>
        /// List separator with a trailing space.
        /// </summary>
        internal static string GetString695() { return "; "; }
        internal static string GetString701() { return "html"; }
        /// <summary>
        /// Extensions with the dot; mht, html and txt nearby are the forms without it.
        /// </summary>
        internal static string GetString704() { return ".csv"; }
        internal static string GetString707() { return "default"; }
        internal static string GetString745() { return ".xml"; }
        internal static string GetString753() { return "txt"; }
        /// <summary>
        /// Failure messages for the conversion path, from taking over files to a converter that
        /// gave no output.
        /// </summary>
        internal static string GetString769() { return "The unconverted file could not be taken over."; }
        internal static string GetString770() { return ".mht"; }
        internal static string GetString771() { return "The converted file could not be taken over."; }
        internal static string GetString772() { return "The conversion failed."; }
        internal static string GetString773() { return "The item could not be converted."; }
        internal static string GetString774() { return "Author"; }
        internal static string GetString775() { return "Creator"; }
        internal static string GetString776() { return "Zaltenor"; }
        internal static string GetString777() { return "The converter gave no output."; }
        internal static string GetString778() { return ".pdf"; }
        /// <summary>
        /// Takes the failing step as its only argument.
        /// </summary>
        internal static string GetString779() { return "The item failed at step {0}."; }
        /// <summary>
        /// No space between the second and third arguments: "a", "b" and "c" give "a bc".
        /// </summary>
        internal static string GetString780() { return "{0} {1}{2}"; }
    }
}
