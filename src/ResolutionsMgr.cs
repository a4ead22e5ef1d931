/*
 * Builds a list of resolutions once and caches it: each entry is filled from successive indices
 * starting at 1 until a fill fails, then the list is sorted by width and then height.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace DalnoVio
{
    public class ResolutionsMgr
    {
        protected List<Resolution> _resCache = null;

        /// <summary>Returns a sorted list of available resolutions</summary>
        public List<Resolution> Resolutions
        {
            get
            {
                if (_resCache == null)
                {
                    _resCache = new List<Resolution>();
                    int index = 0;
                    while (true)
                    {
                        Resolution r = new Resolution();
                        // The pre-increment makes the first index 1, and the first failing Fill
                        // ends the loop without adding that entry.
                        if (!r.Fill(++index))
                            break;
                        _resCache.Add(r);
                    }
                    // The width difference is weighted by 100, and equal widths fall back to
                    // height, so 1024x600 sorts before 1024x768.
                    _resCache.Sort((Resolution res1, Resolution res2) => { return 100*(res1.Width - res2.Width) + (res1.Height - res2.Height); });
                }
                return _resCache;
            }
        }
    }
}
