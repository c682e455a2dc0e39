/*
 * Checks the plugin's terminal settings. IsValidConfig validates either every configured
 * multi-terminal IP or the single default IP, depending on UseMultiTerminal, and returns the
 * combined message through its out parameter. An empty message means the configuration is valid.
 */
using System.Linq;
using System.Net;
using Brarovo.Front.Api.ElavonPaymentPlugin.Extensions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;
using Brarovo.Front.Api.ElavonPaymentPlugin.Resources;


namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project
{
    internal class Validate : IValidate
    {
        private readonly ISettingsService _settingsProvider;
        private readonly ILog _log;

        public Validate(IPluginContextWrapper pluginContext, ISettingsService settings)
        {
            _settingsProvider = settings;
            _log = pluginContext.Log;
        }

        public bool IsValidConfig(out string error)
        {
            _log.DebugInfo("Start");
            var isValid = true;
            error = _settingsProvider.UseMultiTerminal ? CheckMultiTerminal() : CheckDefaultTerminalIP(_settingsProvider.TerminalIP);

            _log.DebugInfo("_settingsProvider is :", _settingsProvider);
            _log.DebugInfo("MultiTerminals is :", _settingsProvider.GetMultiTerminals());

            if (!string.IsNullOrEmpty(error))
            {
                isValid = false;
            }

            return isValid;
        }

        private string CheckMultiTerminal()
        {
            _log.StartMethod();

            // Each terminal's messages go on a line of their own; valid terminals add nothing.
            var errorMessage = string.Join(
                "\n",
                _settingsProvider.GetMultiTerminals()
                    .Select(multiTerminal => CheckDefaultTerminalIP(multiTerminal.TerminalIP))
                    .Where(message => message.Length > 0));

            _log.FinishMethod();
            // If no terminals are configured, or all of them are valid, the joined string is empty
            // and IsValidConfig returns true.
            return errorMessage;
        }

        /// <summary>
        /// Returns an empty string for a parseable address such as 10.0.0.5. Otherwise it returns
        /// its messages concatenated with no separator.
        /// </summary>
        private string CheckDefaultTerminalIP(string terminalIP)
        {
            var errorMessage = string.Empty;
            if (string.IsNullOrEmpty(terminalIP))
            {
                _log.DebugError("terminalIP is null or empty");
                errorMessage += string.Format(Language.IsNullOrEmpty, "terminalIP");
            }

            // This check runs even after the null-or-empty check. TryParse also fails on null or
            // empty input, so such a value gets both messages appended one after the other.
            if (!IPAddress.TryParse(terminalIP, out _))
            {
                _log.DebugError("terminalIP incorrect address : " + terminalIP);
                errorMessage += "terminalIP:: " + Language.IncorrectAddress + " : " + terminalIP;
            }

            return errorMessage;
        }
    }
}
