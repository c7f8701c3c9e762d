using System;
using Extensions.Collections.Generic;
using Extensions.ExScreen;
using Extensions.MYGUI;
using Extensions.Resources.Interfaces;
using UnityEngine;

namespace Extensions.Resources.Textures
{
    /// <summary>
    /// Textures by key, each a texture in a Resources folder for every screen format.
    /// </summary>
    public abstract class TextureResources<Key> : IResources<Key, IScreenIndexableTexture>
        where Key : IComparable, IFormattable, IConvertible
    {
        public class TextureContainer
        {
            private readonly Key type;
            private readonly TextureInResources texture;

            public TextureContainer(Key type, TextureInResources texture)
            {
                this.type = type;
                this.texture = texture;
            }

            public Key Type
            {
                get { return type; }
            }

            public TextureInResources Texture
            {
                get { return texture; }
            }
        }

        private readonly EnumContainer<Key, TextureInResources> textures = new EnumContainer<Key, TextureInResources>();

        protected TextureResources(TextureContainer[] containers)
        {
            foreach (TextureContainer container in containers)
                textures[container.Type] = container.Texture;
        }

        public IScreenIndexableTexture this[Key key]
        {
            get { return textures[key]; }
        }

        /// <summary>
        /// The textures in the order of the keys.
        /// </summary>
        public IScreenIndexableTexture[] this[params Key[] keys]
        {
            get
            {
                IScreenIndexableTexture[] result = new IScreenIndexableTexture[keys.Length];
                for (int i = 0; i < keys.Length; i++)
                    result[i] = textures[keys[i]];
                return result;
            }
        }

        public bool DestroyAll()
        {
            foreach (Key key in EnumValues<Key>.LIST)
                Destroy(key);
            return true;
        }

        /// <summary>
        /// Lets go of the key's loaded textures; the next use loads them again.
        /// </summary>
        public bool Destroy(Key key)
        {
            return textures.ContainsKey(key) && textures[key].Destroy();
        }

        public void UnloadUnusedResources()
        {
            UnityEngine.Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// A texture in Resources/Textures/{format}/{name} for each screen format ("Textures/800_480/GameMenu"),
    /// loaded on first use. Its size is given for each format in the order of ScreenFormat, or once for
    /// all formats; with none it is the format's own size (a full-screen texture).
    /// </summary>
    public class TextureInResources : IScreenIndexableTexture
    {
        private readonly string name;
        private readonly TextureSize[] sizes;
        private readonly TextureResolutionItem[] loaded = new TextureResolutionItem[EnumValues<ScreenFormat>.MAX_INT + 1];

        public TextureInResources(string name, params TextureSize[] sizes)
        {
            this.name = name;
            this.sizes = sizes;
        }

        public ITextureResolutionItem this[ScreenFormat key]
        {
            get
            {
                int index = (int)key;
                if (loaded[index] == null)
                {
                    string folder = key.ToString().Substring(1);
                    Texture texture = (Texture)UnityEngine.Resources.Load("Textures/" + folder + "/" + name, typeof(Texture));
                    loaded[index] = new TextureResolutionItem(key, texture, Size(key));
                }
                return loaded[index];
            }
        }

        private TextureSize Size(ScreenFormat format)
        {
            if (sizes.Length == 1)
                return sizes[0];
            if (sizes.Length > 1)
                return sizes[(int)format - 1];
            ButtonSize full = ScreenResolutions.GetResolutions(new ScreenFormat[] { format })[0].Value;
            return new TextureSize((int)full.Width, (int)full.Height);
        }

        public bool Destroy()
        {
            bool destroyed = false;
            for (int i = 0; i < loaded.Length; i++)
            {
                destroyed |= loaded[i] != null;
                loaded[i] = null;
            }
            return destroyed;
        }
    }
}
