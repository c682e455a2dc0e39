/*
 * Holds one terminal's name, IP address and index. It is built either directly from those values
 * or by splitting a "name|IP" settings string. Json.NET rebuilds it through the private
 * constructor, since every setter is private.
 */
using System;
using Newtonsoft.Json;

namespace Brarovo.Front.Api.ElavonPaymentPlugin.Model
{
    internal sealed class MultiTerminal
    {
		[JsonConstructor]
        private MultiTerminal(string terminalName, string terminalIP, int index)
        {
            TerminalName = terminalName;
            TerminalIP = terminalIP;
            Index = index;
        }

        [JsonProperty("Index")]
        internal int Index { get; private set; }

        [JsonProperty("TerminalName")]
        internal string TerminalName { get; private set; }

        [JsonProperty("TerminalIP")]
        internal string TerminalIP { get; private set; }

        internal static MultiTerminal Create(string terminalName, string terminalIP, int index) => new MultiTerminal(terminalName, terminalIP, index);
        internal static MultiTerminal Create(string settings, int index)
        {
            var values = settings.Split('|');
            if (values.Length != 2)
            {
                throw new ArgumentException(message:"Invalid settings format", paramName:nameof(settings));
            }

            return new MultiTerminal(values[0], values[1], index);
        }
    }
}
