// Stand-in for the Unity engine (not Unity): audio output kept as which clip plays, the mixer's values, and the
// microphone, a device that records the 16-bit PCM WAV named by MICROPHONE_WAV as engine time passes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
    public class AudioClip : Object {
        internal float[] data = new float[0];
        internal int frequency;

        public int samples => data.Length;

        // Reads data.Length samples from offsetSamples on, wrapping round the clip's end.
        public bool GetData(float[] data, int offsetSamples) {
            for (int i = 0; i < data.Length; i++) data[i] = this.data[(offsetSamples + i) % this.data.Length];
            return true;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class Microphone {
        static AudioClip clip;
        static float[] wav;
        static int wavRate;
        static int inicio;
        static long grabadas;

        // Starts recording into a looping clip of lengthSec seconds.
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) {
            clip = new AudioClip { name = "Microphone", frequency = frequency, data = new float[lengthSec * frequency] };
            wav = new float[0];
            string ruta = Environment.GetEnvironmentVariable("MICROPHONE_WAV");
            if (!string.IsNullOrEmpty(ruta)) Leer(File.ReadAllBytes(ruta));
            inicio = Engine.frames;
            grabadas = 0;
            return clip;
        }

        // Where the recording writes now; the samples up to the engine's time are recorded first.
        public static int GetPosition(string deviceName) {
            long hasta = (long)Math.Round((Engine.frames - inicio) * (double)Time.deltaTime * clip.frequency);
            for (; grabadas < hasta; grabadas++) {
                long i = grabadas * wavRate / clip.frequency;
                clip.data[grabadas % clip.samples] = i < wav.Length ? wav[i] : 0;
            }
            return (int)(grabadas % clip.samples);
        }

        // The first channel of the WAV's 16-bit samples.
        static void Leer(byte[] b) {
            int canales = 1;
            for (int pos = 12; pos + 8 <= b.Length; ) {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                int largo = BitConverter.ToInt32(b, pos + 4);
                if (id == "fmt ") {
                    canales = BitConverter.ToInt16(b, pos + 10);
                    wavRate = BitConverter.ToInt32(b, pos + 12);
                }
                else if (id == "data") {
                    wav = new float[Math.Min(largo, b.Length - pos - 8) / 2 / canales];
                    for (int i = 0; i < wav.Length; i++) wav[i] = BitConverter.ToInt16(b, pos + 8 + i * 2 * canales) / 32768f;
                }
                pos += 8 + largo + (largo & 1);
            }
        }
    }
}

namespace UnityEngine.Audio {
    public class AudioMixerGroup : Object {
        public AudioMixer audioMixer;
    }

    public class AudioMixer : Object {
        readonly Dictionary<string, float> valores = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { valores[name] = value; return true; }
        public bool GetFloat(string name, out float value) => valores.TryGetValue(name, out value);
    }
}
