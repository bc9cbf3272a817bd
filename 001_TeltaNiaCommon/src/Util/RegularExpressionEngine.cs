using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Steps through a pattern's matches, copying the position, matched text, surrounding text and
    /// groups of each match into public properties.
    /// </summary>
    public class RegularExpressionEngine
    {
        /// <summary>
        /// Explicit Next flag, depends on the regular expression matching the 
        /// entire target expression 
        /// </summary>
        public Boolean ExplicitNext { get; set; }
        /// <summary>
        /// Regular expression specification
        /// </summary>
        public String RegExpSpec { get; set; }
        /// <summary>
        /// Target of the regular expression search
        /// </summary>
        public String Target{ get; set; }
        /// <summary>
        ///  regular expression Match Object
        /// </summary>
        protected Match CurrentMatch { get; set; }
        /// <summary>
        ///  regular expression Object
        /// </summary>
        protected Regex CurrentRegex { get; set; }
        /// <summary>
        /// matched start position
        /// </summary>
        public Int32 StartPos { get; set; }
        /// <summary>
        /// matched length
        /// </summary>
        public Int32 Length { get; set; }
        /// <summary>
        /// skipped string before the match
        /// </summary>
        public String Skipped { get; set; }
        /// <summary>
        /// matched string
        /// </summary>
        public String Matched { get; set; }
        /// <summary>
        /// remaining string after the match
        /// </summary>
        public String Remain { get; set; }
        /// <summary>
        /// Success flag of the last match.
        /// </summary>
        public Boolean Success { get; set; }
        /// <summary>
        /// Matching result: Array used to hold an index to all matched groups, used when capturing results occur
        /// </summary>
        public ArrayList GroupMatched { get; set; }
        /// <summary>
        /// Match method, initializes the match operation and then calls extractMatch, to
        /// extract the match results.  This detail is removed from this method, so descendants
        /// can operate on it.   This decoupling allows the 'match' to be redefined to mean something
        /// else in descendants. 
        /// </summary>
        public virtual void match()
        {
            // The pattern is compiled again on every call, so changes to RegExpSpec take effect on
            // the next match().
            CurrentRegex = new Regex(RegExpSpec);
            CurrentMatch = CurrentRegex.Match(Target);
            extractMatch();
        }
            
        /// <summary>
        /// Next method, finds the next match.   There are two ways of implementing it.   With
        /// ExplicitNext set to false, the next match of the current match object is taken.
        /// With ExplicitNext set to true, the Target is replaced by the Remain field, which contains
        /// the unmatched section of the target, and the regular expression is matched against it again.
        /// </summary>
        public virtual void next()
        {
            if (ExplicitNext)
            {
                // In this mode the target shrinks to the text after the last match, so StartPos
                // and Skipped are relative to the shortened target; next() must follow a
                // successful match() for CurrentRegex and Remain to be set.
                Target = Remain;
                CurrentMatch = CurrentRegex.Match(Target);
                // Rest of method from "match":
                extractMatch();
            }
            else
            {
                // This mode keeps the original target, so positions stay relative to the whole
                // string.
                CurrentMatch = CurrentMatch.NextMatch();
                extractMatch();
            }
        }
            
        /// <summary>
        /// Extract the results from the regular expression "match" and save
        /// the results to the memebers, so the parser can be more decoupled.
        /// </summary>
        protected virtual void extractMatch()
        {
            // Extract Match to members
            if (CurrentMatch.Success)
            {
                Length = CurrentMatch.Length;
                StartPos = CurrentMatch.Index;
                Success = CurrentMatch.Success;
                Matched = this.CurrentMatch.Value;
                // Example: target "ab12cd" with pattern \d+ gives StartPos 2, Length 2, Skipped
                // "ab", Remain "cd".
                Skipped = Target.Substring(0, StartPos);
                Remain = Target.Substring(StartPos + this.Length);
                    
                GroupMatched = new System.Collections.ArrayList();
                GroupCollection groupCollect = CurrentMatch.Groups;
                // Group 0 is the whole match, so GroupMatched holds the full match followed by
                // each capture group in order.
                for (Int32 iCount = 0; iCount < groupCollect.Count; iCount++)
                {
                    String szMatch = groupCollect[iCount].Value;
                    GroupMatched.Add(szMatch);
                }
            }
            // No Match - reset the values 
            else
            {
                // Remain is left unchanged here, so after a failed match it still holds the value
                // from the previous match.
                Length = 0;
                StartPos = 0;
                Success = false;
                Matched = "";
                Skipped = "";
                GroupMatched = new System.Collections.ArrayList();
            }
        }
    }
}
