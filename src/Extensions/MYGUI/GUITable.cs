/*
 * Keeps a list of GUI modes keyed by enum value and draws the current one. Add optionally scales a
 * mode by the resolution scale, lets SetResolutionForAllModes subscribers adjust or replace it,
 * appends it, and makes the first added mode current. SetMode and GetMode find modes by CompareTo,
 * and OnGUI draws the current mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Extensions.ExScreen;
namespace Extensions.MYGUI
{
    /// <summary>
    /// table of different modes
    /// </summary>
   public class GUITable<ModeEnum>  where ModeEnum:IComparable
    {
        /// <summary>
        /// Passed by ref, so a handler may replace the mode; the table keeps the replacement.
        /// </summary>
        public delegate void SetResolutionForAllModesHandler( ref IGUIMode mode);
        #region events
        /// <summary>
        /// do it for new mode
        /// </summary>
        public event SetResolutionForAllModesHandler SetResolutionForAllModes;
        #endregion


       #region fields
        /// <summary>
        /// A list rather than a dictionary, so duplicate keys are allowed and lookups return the
        /// first match.
        /// </summary>
        private List<KeyValuePair<ModeEnum, IGUIMode>> modes = new List<KeyValuePair<ModeEnum,IGUIMode>>();
        private IGUIMode currentMode;
       private readonly Extensions.ExScreen.Ex_Resolution resolution;
       /// <summary>
       /// When false, no added mode is scaled, whatever the caller asks.
       /// </summary>
       private readonly bool scaling;
       #endregion

       #region constructors
       public GUITable(Extensions.ExScreen.Ex_Resolution resolution, bool scaling)
        {
            this.scaling = scaling;
            this.resolution = resolution;
        }
        #endregion
        #region methods
       public void SetGUIStyle(GUIStyle style)
       {
          
               foreach (KeyValuePair<ModeEnum, IGUIMode> modee in modes)
               {
                   // Forwards the style to each mode; SimpleMode's SetStyle is empty, so such
                   // modes keep drawing with the static GUIMode style.
                   modee.Value.SetStyle(style);
               } 
       }
       public void Add(ModeEnum modeEnum, IGUIMode mode)
       {
           // should scale mode
           mode=scaling  ? mode.Scale(resolution.Scale) :mode; 
           // set mode to all 
            if (SetResolutionForAllModes!=null)
            {
               // Passed by ref so a handler can swap in another mode; the swapped value is the one
               // stored below.
               SetResolutionForAllModes(ref mode);
            }  
           // add mode to modes table
           modes.Add( new KeyValuePair<ModeEnum, IGUIMode> (modeEnum, mode));
           
           // Only the first added mode becomes current automatically; later ones need SetMode.
           if (currentMode == null)
           {
               currentMode = mode;
           }
        }
      
        /// <summary>
        /// Scaling happens only when both this argument and the table's scaling flag are true.
        /// </summary>
        public void Add(ModeEnum modeEnum, IGUIMode mode, bool scale)
        {
            // should scale mode
            mode = (scale && scaling) ? mode.Scale(resolution.Scale) : mode;
            // set mode to all 
            if (SetResolutionForAllModes != null)
            {
                SetResolutionForAllModes(ref mode);
            }
            // add mode to modes table
            modes.Add(new KeyValuePair<ModeEnum, IGUIMode>(modeEnum, mode));
            if (currentMode == null)
            {
                currentMode = mode;
            }
        }
     
       public void SetMode(ModeEnum name)
       {
           KeyValuePair<ModeEnum, IGUIMode> mod=modes.Find(delegate(KeyValuePair<ModeEnum, IGUIMode> x)
           {

                   // Matches the first entry whose key compares equal to the requested one.
                   return x.Key.CompareTo(name)==0;
               // compare values
           });
           // If no key matches, Find returns the default pair, whose Value is null, so the current
           // mode becomes null and OnGUI draws nothing until another SetMode.
           currentMode = mod.Value;
       } 

       public IGUIMode GetMode(ModeEnum name)
       {
           KeyValuePair<ModeEnum, IGUIMode> mod = modes.Find(delegate(KeyValuePair<ModeEnum, IGUIMode> x)
           {
                   // compare values

               return x.Key.CompareTo(name) == 0;
           });
           // Null when no key matches.
           return mod.Value;

       }
        /// <summary>
        /// Draw GUIMode
        /// </summary>
        public void OnGUI()
        {
           // Covers both an empty table and a SetMode that found no match.
           if (currentMode != null)
            currentMode.OnGUI();
        }
        #endregion

    }

}
