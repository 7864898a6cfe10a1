/*
 * Turns a command narrative into a typed options object. ProcessQuotes first joins the words
 * inside each double-quoted span with the SPACE marker and drops the quotes, so the whole text can
 * then be split on spaces into name=value fragments. ProcessOption matches each fragment's name,
 * ignoring case, against the Name of a property's ParamAttribute and stores the value with the
 * marker turned back into spaces.
 */
using System;
using System.Linq;

namespace TweetProcessorContract
{
    public class CommandOptionsFactory
    {
        public const string SPACE = "_|_";

        public static T ParseOptions<T>( string narrative ) where T : new()
        {
            // Only the direct base type is checked, so a class two levels below CommandOptions is
            // rejected.
            if ( typeof( T ).BaseType != typeof( CommandOptions ) )
                throw new ArgumentException( "Only works with CommandOptions objects" );

            narrative = ProcessQuotes( narrative );

            var fragments = narrative.Split( new[] { ' ' } ).Select( s => s.Trim() ).Where( s => s.Length > 0 ).ToList();

            var result = new T();

            var properties = typeof( T ).GetProperties();

            // Any fragment that has no '=' or matches no parameter makes this false; an empty
            // narrative leaves it true.
            var initialised = true;
            foreach ( var fragment in fragments )
                initialised &= ProcessOption( fragment, result as CommandOptions, properties );
            ( result as CommandOptions ).Initialised = initialised;

            return result;
        }

        private static string ProcessQuotes( string narrative )
        {
            var pieces = narrative.Split( new[] { '"' } ).ToList();
            // Odd-indexed pieces lie inside quotes, e.g. `user="a  b" n=3` gives pieces "user=",
            // "a  b", " n=3"; the middle one becomes "a_|_b", since empty words are dropped.
            for ( var k = 1; k < pieces.Count(); k += 2 )
                pieces[ k ] = string.Join( SPACE, pieces[ k ].Split( new[] { ' ' } ).Select( s => s.Trim() ).Where( s => s.Length > 0 ) );

            // Split always returns at least one piece, so Aggregate gets a non-empty list.
            return pieces.Aggregate( ( a, b ) => a + b );
        }

        private static bool ProcessOption( string fragment, CommandOptions options, System.Reflection.PropertyInfo[] infos )
        {
            var result = false;
            var nameValue = fragment.Split( new[] { '=' } ).ToList();
            // Only the text before a second '=' is used as the value.
            if ( nameValue.Count > 1 )
            {
                foreach ( var info in infos )
                {
                    // Properties without a ParamAttribute are never set.
                    var atts = info.GetCustomAttributes( typeof( ParamAttribute ), false );
                    if ( atts != null && atts.FirstOrDefault() != null )
                    {
                        var att = atts.First() as ParamAttribute;
                        if ( att != null )
                        {
                            if ( string.Compare( nameValue.First(), att.Name, true ) == 0 )
                            {
                                // The value is set as a string, so the property must be of type
                                // string; the SPACE marker is turned back into spaces.
                                info.SetValue( options, nameValue[ 1 ].Replace( SPACE, " " ), null );
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
