/*
 * Records microphone audio and converts it to and from Speex narrowband bytes. StartVoice records
 * up to LENGTH seconds at 8000 Hz. EndVoice stops recording, trims the trailing silence and frees
 * the clip. Compress and Decompress pass samples through the shared encoder and decoder, scaling
 * between Unity floats and 16-bit shorts, and Play turns decoded samples into a new clip on a
 * given source.
 */
using UnityEngine;
using System;
using NSpeex;

public class VoiceManager
{
    /// <summary>
    /// Recording length in seconds; it also sets decoderBufferSize when a manager is built, so
    /// later changes do not resize existing managers.
    /// </summary>
    public static int LENGTH = 10; //录制时间 通用
    private NSpeex.SpeexEncoder encoder = new NSpeex.SpeexEncoder(BandMode.Narrow);
    private NSpeex.SpeexDecoder decoder = new NSpeex.SpeexDecoder(BandMode.Narrow, true);
    private AudioClip audioClip;
    
    // Buffer size required by decoder.
    private int decoderBufferSize;

    public VoiceManager()
    {
        // Room for a full recording at 8000 samples per second plus some slack: 8000 * 10 + 1024 =
        // 81024 shorts.
        decoderBufferSize = 8000 * LENGTH + 1024;
    }

    public AudioClip StartVoice()
    {
        // A null device name means the default microphone; false stops after LENGTH seconds
        // instead of looping.
        audioClip = Microphone.Start(null, false, LENGTH, 8000);
        return audioClip;
    }

    public AudioClip RecordingAudioClip
    {
        get { return audioClip; }
    }

    public class VoiceData
    {
        public int samples;
        public int channels;
        public int frequency;
        public float[] data;

        /// <summary>
        /// Lets callers write if (vData) to test for a result; EndVoice returns null when there is
        /// no clip.
        /// </summary>
        public static implicit operator bool(VoiceData exists)
        {
            return !(exists == null);
        }
    }

    public VoiceData EndVoice()
    {
        VoiceData vData = null;

        Microphone.End(null);
        if (audioClip != null)
        {
            float[] data = new float[audioClip.samples * audioClip.channels];
            audioClip.GetData(data, 0);
            vData = new VoiceData();

            //压缩掉末尾静音量；样本总数缩减到每秒的整数倍
            int length = Array.FindLastIndex(data, item => item > 0) + 1;

            // Rounds up to whole seconds but never past the recorded data. For example, a last
            // positive sample at index 12344 gives 12345, which rounds to 16000 and stays under
            // the 80000 limit. Silence counts any value at or below zero, so with no positive
            // sample the length is 0.
            length = Mathf.Min((length / 8000 + (length % 8000 > 0 ? 1 : 0)) * 8000, data.Length);

            vData.data = new float[length];

            Array.Copy(data, vData.data, length);

            vData.samples = length;
            vData.channels = audioClip.channels;
            vData.frequency = audioClip.frequency;

            // The clip is destroyed here, so RecordingAudioClip must not be used after EndVoice.
            UnityEngine.GameObject.Destroy(audioClip);
        }
        return vData;
    }
    
    public byte[] Compress(float[] data)
    {
        return Encode(data);
    }
    
    public float[] Decompress(byte[] data)
    {
        return Decode(data);
    }
    
    public AudioClip Play(AudioSource source, float[] data, int samples, int channels, int frequency)
    {
        AudioClip ac = AudioClip.Create("audioclip", samples, channels, frequency, false, false);
        ac.SetData(data, 0);
        
        source.clip = ac;
        source.Play();
        return ac;
    }

    // Convert floats to shorts.
    // Normally, conversion may lose some of the original information. 
    // Refrain from worrying about such things,
    // and rest assured the loss won't be too distracting.
    private void ToShortArray(float[] input, short[] output)
    {
        for (int i = 0; i < input.Length; i++)
        {
            // Scales to the short range and truncates; 1.0 gives 32767, and 0.5 gives 16383.
            output[i] = (short)Mathf.Clamp((int)(input[i] * short.MaxValue), short.MinValue, short.MaxValue);
        }
    }
    
    private void ToFloatArray(short[] input, float[] output)
    {
        for (int i = 0; i < input.Length; i++)
        {
            // Divides by 32767, so -32768 maps to about -1.00003, just outside -1.
            output[i] = input[i] / (float)short.MaxValue;
        }
    }
    
    private byte[] Encode(float[] samples)
    {
        encoder.Quality = 3;
        // Convert float array into short array.
        short[] buffer = new short[samples.Length];
        ToShortArray(samples, buffer);
        // After encoding, converted data does not exceed the number of short * 2.
        byte[] encoded = new byte[buffer.Length * 2];
        // Returns null when the encoder reports zero bytes, so callers of Compress must handle
        // null.
        int length = encoder.Encode(buffer, 0, buffer.Length, encoded, 0, encoded.Length);
        byte[] outData = null;
        if (length != 0)
        {
            outData = new byte[length];
            Array.Copy(encoded, 0, outData, 0, length);
        }
        
        buffer = null;
        encoded = null;
        return outData;
    }
    
    private float[] Decode(byte[] encodedData)
    {
        // Output is cut to the number of samples the decoder reports, so the returned array is
        // sized to what was decoded, not to the buffer.
        short[] decoded = new short[decoderBufferSize];
        int length = decoder.Decode(encodedData, 0, encodedData.Length, decoded, 0, false);
        short[] sf = new short[length];
        Array.Copy(decoded, 0, sf, 0, length);
        float[] data = new float[length];
        ToFloatArray(sf, data);
        sf = null;
        decoded = null;
        return data;
    }
}
