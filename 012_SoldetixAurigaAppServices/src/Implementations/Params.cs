/*
 * Parses command-line style parameters once, in the constructor, into name-only switches and
 * name/value pairs, and answers lookups on them case-insensitively. Entries that match neither
 * form are dropped. A null or empty parameter list yields two empty arrays, so every lookup
 * misses.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Tools.Extenders;

namespace Soldetix.Auriga.App.Services.Implementations
{
    internal sealed class Params : IParams
    {
        private readonly string[] _switches;
        private readonly (string Name, string Value)[] _pairs;

        // c-tors

        internal Params(IAppParameters appParameters)
        {
            if (appParameters == null)
            {
                throw CheckPoint.ParameterIsNull(nameof(appParameters));
            }

            // 'appParameters' defensively checked for null inside AppParameters class.
            // 'IParams' delay defensive checks to enclosing class.       

            var parameters = appParameters.GetParameters();
            if (parameters == null || parameters.Length == 0)
            {
                _switches = new string[0];
                _pairs = new (string, string)[0];
                return;
            }

            var switches = new List<string>();
            var pairs = new List<(string, string)>();

            // The pair pattern is tried first. \w+ cannot contain a colon, so the name ends at the
            // first colon and the value keeps the rest, which may be empty. Examples: /out:a:b
            // gives (out, a:b), /out: gives (out, empty), /v gives switch v, and -v matches
            // nothing.
            Regex rePair = new Regex(@"^/(\w+):(.*)$");
            Regex reSwitch = new Regex(@"^/(\w+)$");

            foreach (string parameter in parameters)
            {
                Match mtch = rePair.Match(parameter);
                if (mtch.Success)
                {
                    pairs.Add((mtch.Groups[1].Value, mtch.Groups[2].Value));
                    continue;
                }

                mtch = reSwitch.Match(parameter);
                if (mtch.Success)
                {
                    switches.Add(mtch.Groups[1].Value);
                }
            }

            _switches = switches.ToArray();
            _pairs = pairs.ToArray();
        }

        // IParams

        bool IParams.IsSwitch(string paramName)
        {
            return Array.FindIndex(_switches, str => str.EqualsCaseInsensitive(paramName)) >= 0;
        }

        string IParams.GetValue(string paramName)
        {
            // FindIndex returns the first match, so with /a:1 /A:2 the value is 1; a missing name
            // and /name: both yield string.Empty.
            int idx = Array.FindIndex(_pairs, pair => pair.Name.EqualsCaseInsensitive(paramName));
            if (idx < 0)
                return string.Empty;

            return _pairs[idx].Value;
        }
    }
}
