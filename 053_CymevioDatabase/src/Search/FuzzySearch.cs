#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Cymevio.Database.Search
{
    public class FuzzySearch
    {
        // Returns word list that is similar to word.<br />
        // fuzzyness is a value between 0 and 1. <br />
        // If we assume word ="test". <br />
        // Now the word list "tet" has a distance of 1. Therefore 4 - 1 / 4 = 0.75. <br />
        // Search word is of length 4: <br />
        //     All words with length 5 have at least one match of: Exact match (distance = 0), extra letter (distance 1) ,wrong letter (distance 1). <br />
        //     So 4 - 1/4 = 0.75  or 4 - 0/4 = 1 <br />
        //     Words of length 6: <br />
        //     All words with length 6 have at least 2 matches of: Exact match (distance = 0), extra letter (distance 1) <br />
        //      So 4 - 2 / 4 = 0.5 or  4 - 0 / 4 = 1 <br />
        //      if we search for fuzzy matches, we should set the value to: <br />
        //         less than 0.75 if the length of maximum sistances is 1 <br />
        //         less than 0.50 if the length of maximum sistances is 2 <br />
        //         less than 0.25 if the length of maximum sistances is 3 <br />
        //         less than 0 else 
        public int LevenshteinDistance(string src, string dest) {
            // the distance table
            var dist = new int[src.Length + 1, dest.Length + 1];
            int i, j, cost;
            var str1 = src.ToCharArray();
            var str2 = dest.ToCharArray();
            for (i = 0; i <= str1.Length; i++)
            {
                dist[i, 0] = i;
            }
            for (j = 0; j <= str2.Length; j++)
            {
                dist[0, j] = j;
            }

            for (i = 1; i <= str1.Length; i++)
            {
                for (j = 1; j <= str2.Length; j++)
                {
                    if (str1[i-1] == str2[j-1])
                        cost = 0;
                    else
                        cost = 1;
                    // Cost of deleting, inserting or replacing. Example: "test" to "tet" is 1.
                    dist[i, j] = Math.Min(dist[i - 1, j] + 1, Math.Min(dist[i , j - 1] + 1, dist[i - 1, j - 1] + cost));
                    // Swapping two adjacent letters counts as one edit, so "ab" to "ba" is 1 and
                    // not 2.
                    if ((i > 1) && (j > 1) && (str1[i-1] == str2[j-2]) && (str1[i-2] == str2[j-1]))
                        dist[i,j] = Math.Min(dist[i,j], dist[i-2,j-2] + cost);
                }
            }
            return dist[str1.Length, str2.Length];
        }

        /// <summary>
        /// Keeps words whose similarity, 1 - distance / longer length, is at least fuzzyness.
        /// Example: "test" and "tset" give 1 - 1/4 = 0.75. An empty word against an empty entry
        /// divides by zero and gives NaN, which never passes.
        /// </summary>
        public List<string> Search(string word, string[] wordList, double fuzzyness)
        {
            var l = new List<string>();
            foreach (var v in wordList)
            {
                var dist = LevenshteinDistance(word,v);
                var maxl = Math.Max(word.Length, v.Length);
                if (1 - dist / ((double)maxl)  >= fuzzyness)
                    l.Add(v);
            }
            return l;
        }
    }
}
