/*
 * Keeps SynchPaper objects in insertion order. getBook asks each paper in that order and returns
 * the first non-null book, or null when no paper has the key or the list is empty.
 */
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

        public SynchBook getBook(string key) {

            foreach (SynchPaper paper in mSynchPaper) {
                SynchBook book = paper.getBook(key);
                if (book != null) return book;
            }

            return null;
        }

        /// <summary>
        /// Saves in the order added; false when any paper was not stored.
        /// </summary>
        public bool save() {
            bool bSaved = true;
            // The loop does not stop at a failure, so every paper's save is still attempted.
            foreach (SynchPaper paper in mSynchPaper) {
                if (!paper.save()) bSaved = false;
            }
            return bSaved;
        }

    }


}
