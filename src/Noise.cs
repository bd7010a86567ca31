/*
 * Smooth random signal: each Update moves a random seed diagonally by speed * deltaTime, samples
 * Perlin noise there and maps roughly 0..1 to -1..1.
 */
using System;
using UnityEngine;

class Noise {
	private Vector2 seed;
	private float speed;

	public Noise(float speed) {
		seed = new Vector2(UnityEngine.Random.value, UnityEngine.Random.value);
		this.speed = speed;
	}

	public float Update() {
		seed += Vector2.one * speed * Time.deltaTime;
		return Mathf.PerlinNoise(seed.x, seed.y) * 2 - 1;
	}
}
