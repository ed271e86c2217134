// Stand-in for XNA 3.1's content manager (Microsoft.Xna.Framework.Content). Written for this
// project; not Microsoft's code. Textures load from <exe folder>/<RootDirectory>/<name>.png,
// sounds from <name>.wav; each asset is cached by name.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        Dictionary<string, object> m_Loaded = new Dictionary<string, object>();

        internal ContentManager()
        {
        }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            object asset;
            if (!m_Loaded.TryGetValue(assetName, out asset))
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName);
                if (typeof(T) == typeof(SoundEffect))
                    asset = new SoundEffect(File.ReadAllBytes(path + ".wav"));
                else
                    asset = Texture2D.FromFile(path + ".png");
                m_Loaded[assetName] = asset;
            }
            return (T)asset;
        }
    }
}
