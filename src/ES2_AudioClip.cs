/*
 * Serializes a Unity AudioClip to a binary stream and rebuilds it on load. Write puts a one-byte
 * entry count (5), then the name, sample count, channel count, frequency and the full float sample
 * array. Read takes the count and reads entries in that same fixed order, so the two methods must
 * change together.
 */
using UnityEngine;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_AudioClip : ES2Type
{
    public ES2_AudioClip() : base (typeof(AudioClip))
    {
        key = 25;
    }

    public override void Write(object data, ES2Writer writer)
    {
        AudioClip audioClip = (AudioClip)data;

        writer.writer.Write((byte)5);

        // GetData fills interleaved samples for every channel, so the buffer needs samples times
        // channels floats, e.g. 44100 samples in stereo gives 88200 floats.
        float[] data2 = new float[audioClip.samples * audioClip.channels];

        audioClip.GetData(data2, 0);

        writer.writer.Write(audioClip.name);
        writer.writer.Write(audioClip.samples);
        writer.writer.Write(audioClip.channels);
        writer.writer.Write(audioClip.frequency);
        writer.Write<float>(data2);
    }

    public override object Read(ES2Reader reader)
    {
        AudioClip audioClip = null;

        string name = string.Empty;
        int samples = 0;
        int channels = 0;
        int frequency = 0;

        // The count byte limits how many entries are read. Fields past the count keep their
        // defaults here.
        int count = (int)reader.reader.ReadByte();

        for (int i = 0; i < count; i++)
        {
            switch (i)
            {
                case 0:
                    name = reader.reader.ReadString();
                    break;

                case 1:
                    samples = reader.reader.ReadInt32();
                    break;

                case 2:
                    channels = reader.reader.ReadInt32();
                    break;

                case 3:
                    frequency = reader.reader.ReadInt32();
                    break;

                // The clip can only be built at the fifth entry, once name, samples, channels and
                // frequency are known. A count below 5 never reaches this case, so Read returns
                // null.
                case 4:
                    audioClip = AudioClip.Create(name, samples, channels, frequency, false, false);
                    audioClip.SetData(reader.ReadArray<float>(new ES2_float()), 0);
                    break;

                // With a count above 5, the loop stops here at the sixth entry and returns without
                // reading any further bytes.
                default:
                    return audioClip;
            }
        }

        return audioClip;
    }
}
