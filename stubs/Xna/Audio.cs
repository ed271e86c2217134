// Stand-in for XNA 3.1's sound (Microsoft.Xna.Framework.Audio). There is no sound device: a
// SoundEffect reads its file and plays nothing. Written for this project; not Microsoft's code.
namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        byte[] m_Data;

        internal SoundEffect(byte[] data)
        {
            m_Data = data;
        }

        public SoundEffectInstance Play(float volume, float pitch, float pan, bool loop)
        {
            return new SoundEffectInstance();
        }
    }

    public class SoundEffectInstance
    {
    }
}
