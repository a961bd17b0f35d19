/*
 * Synthesizes a noisy tone on the audio thread and draws its waveform each frame as debug rays.
 * The audio callback advances a phase and writes Generate's value into the buffer, and Update
 * plots 10000 samples from phase zero using the increment last set there.
 */
using UnityEngine;

public class Sinus : MonoBehaviour
{
	//audio params
	private double sampling_frequency = 48000;
	public float p = 1;
	public float pp = 1;
	public float freq = 440f;
    //private variables
	private double increment;
	private double phase;
	public float _ratio = 1.25f;
	public float off0;
	public float off1;
	public float[] gain;
	public float[] f;
    private float lastData;

	void Update()
	{
		// Until the audio callback has run, increment is 0, so every plotted sample uses phase
		// zero.
		double _phase = 0f;
		for (int i = 0; i < 10000; i++)
		{
			_phase += increment;
			Debug.DrawRay(Vector3.up * Generate(_phase) + Vector3.right *((float)i/10000), Vector3.up / 5000f);
		}
	}

	private double GeneratePik(double t)
	{
		t += 0.5f * Mathf.PerlinNoise((float)t * pp,0);
		// Keeps only the fractional part of a positive t, so the power and cosine work on the
		// range 0..1.
		t -= (int)(t);
		t = Mathf.Pow((float)t, p / 10f);
		return (System.Math.Cos(t * 2.0 * System.Math.PI));
	}

	private float Generate(double _phase)
	{
		double noise = 0;
		noise += 0.010f * gain[0] * GeneratePik(f[0] * _phase) * Mathf.PerlinNoise((float)_phase * f[1], 0);
		noise += 0.010f * gain[0] * GeneratePik(1.25f * f[0] * _phase + 0.5) * Mathf.PerlinNoise((float)_phase * 1.25f * f[1] + 0.5f, 0);
		return (float)noise;
	}

	void OnAudioFilterRead(float[] data, int channels)
	{
		// update increment in case frequency has changed
		increment = freq * 2 * System.Math.PI / sampling_frequency;
		// At 440 Hz the step is 2π·440/48000 ≈ 0.0576 radians per sample. Each sample frame writes
		// channel 0 and copies it to the remaining channels.
		for (var i = 0; i < data.Length; i += channels)
		{
			phase = phase + increment;
			data[i] = Generate(phase);
			for (var c = 1; c < channels; c++) data[i + c] = data[i];
		}
	}
}
