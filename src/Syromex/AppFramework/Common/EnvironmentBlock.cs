using System;
using System.Collections.Specialized;
using System.Text;

namespace Syromex.AppFramework.Common
{
    public static class EnvironmentBlock
    {
        /// <summary>
        /// Builds a Windows environment block: "name=value\0" for each variable, sorted by name
        /// ignoring case, then a closing "\0". Null gives null, so that the started program
        /// inherits the environment. StringDictionary keeps its names in lower case.
        /// </summary>
        public static string ToString(StringDictionary environmentVariables)
        {
            string ret = null;

            if (environmentVariables != null)
            {
                string[] names = new string[environmentVariables.Count];
                environmentVariables.Keys.CopyTo(names, 0);
                Array.Sort(names, StringComparer.OrdinalIgnoreCase);

                StringBuilder block = new StringBuilder();
                foreach (string name in names)
                {
                    block.Append(name).Append('=').Append(environmentVariables[name]).Append('\0');
                }
                block.Append('\0');

                ret = block.ToString();
            }

            return ret;
        }
    }
}
