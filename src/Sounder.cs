/*
 * Keeps a fixed pool of child AudioSources and plays named clips on them. Refresh builds or
 * collects the pool in Awake and can also be run from the context menu. Play uses the first idle
 * source, or cuts off a random one when all are busy. Clips are looked up by name in
 * StaticData.Audio, so StaticData.Init must run before any Play or IsPlaying call. Instance is
 * overwritten by whichever Sounder wakes last.
 */
using UnityEngine;

public class Sounder : MonoBehaviour 
{
    public static Sounder Instance;
    AudioSource[] sources;

    public int SourcesCount = 5;

    void Awake()
    {
        Instance = this;
        Refresh();
    }

    [ContextMenu("Refresh")]
    public void Refresh()
    {

        // The pool is rebuilt only when the child count differs from SourcesCount. Otherwise the
        // existing children's sources are reused.
        if (transform.childCount != SourcesCount)
        {
            // Children are destroyed from the last index down, so indices stay valid.
            // DestroyImmediate is used because plain Destroy is not allowed in edit mode, where
            // the context menu runs.
            for (int i = transform.childCount-1; i >=0; i--)
            {
                DestroyImmediate(transform.GetChild(i).gameObject);
            }

            sources = new AudioSource[SourcesCount];
            for (int i = 0; i < SourcesCount; i++)
            {
                GameObject go = new GameObject("Source" + (i + 1).ToString());
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;

                sources[i] = go.AddComponent<AudioSource>();
                sources[i].playOnAwake = false;
                sources[i].loop = false;
            }
        }
        else
        {
            sources = GetComponentsInChildren<AudioSource>();
        }
    }


    public void Play(string name)
    {
        Play(name,1);
    }

    public void Play(string name, float volume)
    {
        // An unknown name throws KeyNotFoundException from the dictionary indexer.
        var clip = StaticData.Audio[name];
        for (int i = 0; i < sources.Length; i++)
        {
            var source = sources[i];
            if (!source.isPlaying)
            {
                source.clip = clip;
                source.volume = volume;
                source.Play();
                return;
            }
        }

        // Random.Range with ints excludes the maximum, so the index is 0 to SourcesCount − 1.
        var random = sources[Random.Range(0, SourcesCount)];
        random.clip = clip;
        random.volume = volume;
        random.Play();
    }

    public bool IsPlaying(string name)
    {
        var clip = StaticData.Audio[name];
        foreach (var source in sources)
        {
            if (source.clip == clip && source.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    public void PlayButtonSound()
    {
        Play("BtnDown");
    }
}
