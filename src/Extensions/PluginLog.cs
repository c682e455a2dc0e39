/*
 * Extension methods on ILog that prefix each message with the caller's file name, line and member
 * name and then append text plus optional data. Caller-info attributes fill these from the call
 * site. Every public method builds the prefix with BaseMessage and the body with Message or
 * Serialize, then hands both to LogMessage along with the level method: Info, Warn or Error.
 * Objects become indented JSON with enums written as names. StartMethod and FinishMethod write
 * byte arrays as space-separated hex.
 */
namespace Brarovo.Front.Api.ElavonPaymentPlugin.Extensions
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    #endregion

    internal static class PluginLog
    {
        #region Static and Constant Fields

        /// <summary>
        /// Tags that mark entry and exit lines, such as "Start:: text: ...".
        /// </summary>
        private const string StartFunction = "Start";
        private const string FinishFunction = "Finish";

        /// <summary>
        /// Shared by every call: enums serialize as names, looping references are skipped rather
        /// than throwing, and output is indented over several lines.
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSerializerSettings = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new StringEnumConverter() },
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Formatting = Formatting.Indented
        };

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Leave functionName, lineNumber and filename unset so the attributes fill them; with a
        /// byte array {0x0A, 0xFF}, BitConverter gives "0A-FF", which becomes "0A FF".
        /// </summary>
        public static void StartMethod(this ILog log, string text = "", object data = null,
            [CallerMemberName] string functionName = "", [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename), Message(StartFunction, text, data), log.Info);
        }

        public static void FinishMethod(this ILog log, string text = "", object data = null,
            [CallerMemberName] string functionName = "", [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename), Message(FinishFunction, text, data), log.Info);
        }

        public static void DebugInfo(this ILog log, string text = "", object data = null,
            [CallerMemberName] string functionName = "", [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            // Unlike StartMethod, data here gets no type prefix and no hex form, and null data
            // leaves the text with a bare trailing colon, e.g. "open:".
            LogMessage(BaseMessage(functionName, lineNumber, filename), text + ":" + Serialize(data), log.Info);
        }

        public static void DebugWarn(this ILog log, string text = "", object data = null,
            [CallerMemberName] string functionName = "", [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename), text + ":" + Serialize(data), log.Warn);
        }

        public static void DebugError(this ILog log, string text, Exception ex,
            [CallerMemberName] string functionName = "", [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            // ex.Message is read directly, so ex must be non-null; only one level of inner message
            // is shown, and it is empty when there is no inner exception.
            LogMessage(BaseMessage(functionName, lineNumber, filename),
                text + ": ERROR: " + ex.Message + Environment.NewLine + ex.InnerException?.Message +
                Environment.NewLine + " StackTrace: " + ex?.StackTrace, log.Error);
        }

        public static void DebugError(this ILog log, Exception ex, [CallerMemberName] string functionName = "",
            [CallerLineNumber] long lineNumber = 0, [CallerFilePath] string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename),
                "ERROR: " + ex.Message + Environment.NewLine + ex.InnerException?.Message + "  " +
                Environment.NewLine + "     StackTrace: " + ex?.StackTrace, log.Error);
        }

        /// <summary>
        /// A call whose second argument is an Exception binds to the Exception overload instead of
        /// this one; errorText "x" with null data gives "x: ERROR: x:".
        /// </summary>
        public static void DebugError(this ILog log, string errorText = "", object data = null,
            [CallerMemberName] string functionName = "", [CallerLineNumber] long lineNumber = 0,
            [CallerFilePath] string filename = "")
        {
            LogMessage(BaseMessage(functionName, lineNumber, filename),
                errorText + ": ERROR: " + errorText + ":" + Serialize(data), log.Error);
        }

        #endregion

        #region Methods

        private static string Serialize(object data)
        {
            // Null yields empty, so the caller's text stands alone.
            if (data == null)
            {
                return string.Empty;
            }

            // The leading newline starts the indented JSON on its own line.
            return "\n" + JsonConvert.SerializeObject(data, _jsonSerializerSettings);
        }

        private static void LogMessage(string baseMessage, string content, Action<string> logMethod)
        {
            logMethod?.Invoke(baseMessage + " :: " + content);
        }

        private static string BaseMessage(string functionName, long lineNumber, string filename)
        {
            // Path.GetFileName drops the directories from the caller's full path.
            return $"(File: {Path.GetFileName(filename)}, line {lineNumber}), Function:: {functionName}";
        }

        private static string Message(string function, string text, object data)
        {
            var message = string.Empty;
            if (data != null)
            {
                // The "as" cast yields null for non-byte data, which sends it to the
                // type-name-plus-JSON branch.
                var array = data as byte[];
                message = array != null
                    ? BitConverter.ToString(array).Replace('-', ' ')
                    : $"{data.GetType()} is:{Serialize(data)}";
            }

            // With null data the part after the text is empty, giving "Start:: text: ".
            return $"{function}:: {text}: {message}";
        }

        #endregion
    }
}
