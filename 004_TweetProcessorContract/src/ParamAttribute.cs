/*
 * Names an options property so CommandOptionsFactory can match it, ignoring case, against
 * name=value fragments; the factory reads only Name.
 */
using System;

namespace TweetProcessorContract
{
    public sealed class ParamAttribute : Attribute
    {
        private string _name;
        private bool _optional;
        private string[] _hints;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool Optional
        {
            get { return _optional; }
            set { _optional = value; }
        }

        public string[] Hints
        {
            get { return _hints; }
            set { _hints = value; }
        }

        /// <summary>
        /// Optional is false here; with no hints given, params yields an empty array.
        /// </summary>
        public ParamAttribute( string name, params string[] hints )
        {
            Name = name;
            Optional = false;
            Hints = hints;
        }

        public ParamAttribute( string name, bool optional, params string[] hints )
        {
            Name = name;
            Optional = optional;
            Hints = hints;
        }
    }
}
