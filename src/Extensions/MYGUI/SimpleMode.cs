/*
 * A GUI mode holding arrays of bunches keyed by screen resolution and drawing the array for the
 * selected key. Add appends bunches under a key and refreshes the selection when the current key
 * is present. SetScreenResolution selects a key or falls back to AllElement, and OnGUI passes the
 * shared static style to each selected bunch. Scale and Move build a new mode from transformed
 * copies of every bunch, keep the selected key and link back through Original; MakeOriginal clears
 * that link here and in every bunch.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;
using Extensions.ExScreen;
namespace Extensions.MYGUI
{
      public  class SimpleMode<ScreenResolutions> : GUIMode
      {
          // fileds
          private readonly Dictionary<ScreenResolutions, IBunch[]> bunches = new Dictionary<ScreenResolutions, IBunch[]>();
          /// <summary>
          /// The array for _res, refreshed by UpdateResolution; null until a key is selected or an
          /// Add under the current key happens.
          /// </summary>
          private IBunch[] bunch;
          /// <summary>
          /// Before any SetScreenResolution, this holds the key type's default value, so for
          /// value-type keys, adding under that key makes those bunches the drawn array straight
          /// away.
          /// </summary>
          private ScreenResolutions _res;
          private IGUIMode original;
          /// <summary>
          /// Fallback key used when SetScreenResolution gets a key with no bunches; public and
          /// static, so it is shared by every mode of the same key type.
          /// </summary>
          public static  ScreenResolutions AllElement = default(ScreenResolutions);
          // fileds

          // constructors
          public SimpleMode(KeyValuePair<ScreenResolutions, IBunch[]> bunche)
          {
              // Goes through Add so the selection refresh applies as well.
              Add(bunche.Key, bunche.Value);
          }
          public SimpleMode(params KeyValuePair<ScreenResolutions, IBunch[]>[] bunches)
          {
              for (int i = 0; i < bunches.Length; ++i)
              {
                  Add(bunches[i].Key, bunches[i].Value);
              }

          }
          public SimpleMode() { }
          /// <summary>
          /// Used by Scale and Move to wrap a prepared dictionary; the caller then sets _res, bunch
          /// and original.
          /// </summary>
          private SimpleMode(Dictionary<ScreenResolutions, IBunch[]> bunches)
          {
              this.bunches = bunches;
          }
          // constructors

          // methods
          /// <summary>
          /// WARNING
          /// </summary>
          public void Add(ScreenResolutions res, IBunch bunch)
          {
              if (!bunches.ContainsKey(res))
              {
                  // A missing key starts as an empty array, so the append below works the same in
                  // both cases.
                  bunches[res] = new IBunch[]{};
              }
              // The array is rebuilt on every Add, so an array handed out earlier by GetBunches
              // keeps its old contents.
              List<IBunch> list = bunches[res].ToList();
              list.Add(bunch);
              bunches[res] = list.ToArray();

              // Refreshes only when the current key exists, so adding under the selected key takes
              // effect in the next OnGUI.
              if (bunches.ContainsKey(_res))
              {
                  UpdateResolution();
              }
          }
          public void Add(ScreenResolutions res, IBunch[] _banches)
          {
              if (!bunches.ContainsKey(res))
              {
                  bunches[res] = new IBunch[]{};
              }
              List<IBunch> list = bunches[res].ToList();
              list.AddRange(_banches);
              bunches[res] = list.ToArray();

              if (bunches.ContainsKey(_res))
              {
                  UpdateResolution();
              }
          }
          /// <summary>
          /// call function for all bunch
          /// </summary>
          public override  void OnGUI()
          {
              // Every selected bunch draws with the static GUIMode style.
              for (int i = 0; i < this.bunch.Length; ++i)
              {
                  this.bunch[i].OnGUI(style);
              }
          }
          public override IGUIMode Scale(Vector2 scaleVector)
          {
              Dictionary<ScreenResolutions, IBunch[]> bunches = new Dictionary<ScreenResolutions, IBunch[]>();
              foreach (ScreenResolutions key in this.bunches.Keys)
              {
                  IBunch[] newBanch = new IBunch[this.bunches[key].Length];
                  IBunch[] bunch = this.bunches[key];
                  for (int i = 0; i < newBanch.Length; ++i)
                  {
                      // Each bunch scales itself; for the Rect bunches this gives a new bunch
                      // linked to its Original.
                      newBanch[i] = bunch[i].Scale(scaleVector);
                  }
                  bunches[key] = newBanch;
              }
              SimpleMode<ScreenResolutions> sim = new SimpleMode<ScreenResolutions>(bunches);
              // The copy keeps the selected key, and its drawn array is set only if that key
              // exists.
              sim._res = _res;
              if (sim.bunches.ContainsKey(_res))
              {
                  sim.bunch = sim.bunches[_res];
              }
              // Links to the root original, so a chain of Scale and Move calls always leads back
              // to the first untransformed mode.
              sim.original = Original;
              return sim;

          }
          public override IGUIMode Move(Vector2 moveVector)
          {
              Dictionary<ScreenResolutions, IBunch[]> bunches = new Dictionary<ScreenResolutions, IBunch[]>();
              foreach (ScreenResolutions key in this.bunches.Keys)
              {
                  IBunch[] newBanch = new IBunch[this.bunches[key].Length];
                  IBunch[] bunch = this.bunches[key];
                  for (int i = 0; i < newBanch.Length; ++i)
                  {
                      newBanch[i] = bunch[i].Move(moveVector);
                  }
                  bunches[key] = newBanch;
              }
              SimpleMode<ScreenResolutions> sim = new SimpleMode<ScreenResolutions>(bunches);
              sim._res = _res;
              if (sim.bunches.ContainsKey(_res))
              {
                  sim.bunch = sim.bunches[_res];
              }
              sim.original = Original;
              return sim;

          }
          public override IGUIMode Original
          {
              get
              {
                  if (this.original != null)
                  {
                      return original;
                  }
                  return this;
              }
          }
          public override void MakeOriginal()
          {
              // Clears this mode's link and every bunch's link, making the current state the new
              // root.
              original = null;
              foreach (IBunch[] array in bunches.Values)
              {
                  for (int i = 0; i < array.Length; ++i)
                  {
                      array[i].MakeOriginal();
                  }
              }
          }
          /// <summary>
          /// Empty: this mode always draws with the static style set through GUIMode.Style.
          /// </summary>
          public override  void SetStyle(GUIStyle style)
          {
          }
          public override  bool SetScreenResolution( object ScreenID)
          {
              // A value of another type returns false without changing the selection.
              if (ScreenID is ScreenResolutions)
              {
                  if (bunches.ContainsKey(((ScreenResolutions)(ScreenID))))// current bunch was found
                  {
                      _res = (ScreenResolutions)(ScreenID);
                      UpdateResolution();
                      // true only when the exact key has bunches.
                      return true;
                  }
                  else
                  {
                      // When the exact key is missing, bunches under AllElement are selected if
                      // present, but the method still returns false.
                      if (bunches.ContainsKey(AllElement))
                      {
                      _res = AllElement;
                      UpdateResolution();
                      }
                  }
              }
              return false;
          
          }  
          private void UpdateResolution()
          {
              // Requires _res to be a key; every caller checks ContainsKey first.
              bunch = bunches[_res];
          }
          public IBunch[] GetBunches(ScreenResolutions resolution)
          {
              // Null for an unknown key; otherwise the stored array itself is returned.
              if (bunches.ContainsKey(resolution))
                  return bunches[resolution];
              else 
                  return null;
          }
          // methods
      }
}
