/*
 * Loads level prefabs from Resources on first use, grouped by stage. A level's path is its stage's
 * Address followed by the level's name. A stage sets itself as the parent of each of its levels
 * when it is built, so Address and Object work only for levels inside a stage. Destroy drops the
 * loaded references, and the next Object loads the prefab again.
 */
using Extensions.Collections.Generic;
using Extensions.Resources.Levels.Interfaces;
using UnityEngine;

namespace Extensions.Resources.Levels
{
    /// <summary>
    /// The level prefabs by stage.
    /// </summary>
    public abstract class LevelPrefabsResources
    {
        private readonly ArrayContainer<IStageResourcesComponent> stages;

        protected LevelPrefabsResources(ArrayContainer<IStageResourcesComponent> stages)
        {
            this.stages = stages;
        }

        public IStageResourcesComponent this[int stage]
        {
            get { return stages[stage]; }
        }
    }

    /// <summary>
    /// A stage's level prefabs, by level, in the stage's folder.
    /// </summary>
    public class StageResourcesComponent : IStageResourcesComponent
    {
        private readonly string address;
        private readonly ArrayContainer<ILevelResourceComponent> levels;

        public StageResourcesComponent(string address, ArrayContainer<ILevelResourceComponent> levels)
        {
            this.address = address;
            this.levels = levels;
            // This parent link is what gives each level its path. A level put in two stages keeps
            // the one built last.
            foreach (ILevelResourceComponent level in levels)
                level.Parrent = this;
        }

        public string Address
        {
            get { return address; }
        }

        public ILevelResourceComponent this[int level]
        {
            get { return levels[level]; }
        }

        /// <summary>
        /// Lets go of the stage's loaded prefabs.
        /// </summary>
        public bool Destroy()
        {
            bool destroyed = false;
            foreach (ILevelResourceComponent level in levels)
                destroyed |= level.Destroy();
            return destroyed;
        }
    }

    /// <summary>
    /// A level prefab by name in its stage's folder, loaded on first use.
    /// </summary>
    public class LevelResourceComponent : ILevelResourceComponent
    {
        private readonly string name;
        private IStageResourcesComponent stage;
        private Transform prefab;

        public LevelResourceComponent(string name)
        {
            this.name = name;
        }

        public IStageResourcesComponent Parrent
        {
            set { stage = value; }
        }

        public string Address
        {
            // No separator is added, so a stage address of "Levels/Stage1/" and a name of "Level2"
            // give "Levels/Stage1/Level2".
            get { return stage.Address + name; }
        }

        public Transform Object
        {
            get
            {
                if (prefab == null)
                    Reload();
                return prefab;
            }
        }

        public bool Destroy()
        {
            // Only the reference is dropped; the return value tells whether one was held.
            bool loaded = prefab != null;
            prefab = null;
            return loaded;
        }

        public void Reload()
        {
            prefab = ((GameObject)UnityEngine.Resources.Load(Address, typeof(GameObject))).transform;
        }
    }
}
