/*
 * Supplies terminal settings from the application's settings: the single terminal IP, the
 * multi-terminal switch and the list of terminals derived from them. GetMultiTerminals builds that
 * list once and caches it, so later changes to the settings are not seen by this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.ElavonPaymentPlugin.Interface;
using Brarovo.Front.Api.ElavonPaymentPlugin.Model;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project
{
    internal class SettingsService : ISettingsService
    {
        private const int _defaultTerminalIndex = 0;
        private IEnumerable<MultiTerminal> _bufferMultiTerminal;

        public string TerminalIP => Properties.Settings.Default.TerminalIP;

        public bool UseMultiTerminal => Properties.Settings.Default.UseMultiTerminal;

        public IEnumerable<MultiTerminal> GetMultiTerminals()
        {
            if (_bufferMultiTerminal is not null)
            {
                return _bufferMultiTerminal;
            }

            try
            {
                // With multi-terminal on, each TerminalSettings string becomes a terminal numbered
                // by its position, starting at 0; otherwise there is one terminal named Default at
                // TerminalIP with index 0.
                _bufferMultiTerminal = UseMultiTerminal
                    ? Properties.Settings.Default.TerminalSettings.Cast<string>()
                        .Select((value, index) => MultiTerminal.Create(value, index)).ToArray()
                    : new[] { MultiTerminal.Create("Default", TerminalIP, _defaultTerminalIndex) };
            }
            catch(Exception e)
            {
                // Errors are rethrown as a settings exception that carries only the message; the
                // cache stays null, so the next call tries again.
                throw new PluginSettingsException(e.Message);
            }

            return _bufferMultiTerminal;
        }
    }
}
