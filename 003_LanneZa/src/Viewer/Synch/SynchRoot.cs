using System.Collections.Generic;
using System.Management;

namespace LanneZa.Viewer.Synch {
    public class SynchRoot {

        List<SynchPaper> mSynchPaper = new List<SynchPaper>();

        public SynchRoot() {
           
        }

        public void addPaper(SynchPaper paper) {
            mSynchPaper.Add(paper);
        }

        /// <summary>
        /// Papers are searched in the order added; the first non-null record wins, and null means
        /// no paper has the key.
        /// </summary>
        public SynchBook getBook(string key) {

            foreach (SynchPaper paper in mSynchPaper) {
                SynchBook book = paper.getBook(key);
                if (book != null) return book;
            }

            return null;
        }

        /// <summary>
        /// Saves in the order added; an exception stops the remaining saves.
        /// </summary>
        public void save() {
            foreach (SynchPaper paper in mSynchPaper) {
                paper.save();
            }
        }

    }


}
