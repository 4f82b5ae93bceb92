/*
 * Persists a Light's intensity and RGBA color under keys prefixed with SaveKey, loading them in
 * Awake. SetIntensity and SetColor apply a value and save at once. SetIntensity also restarts a
 * flicker coroutine that briefly dims the light and plays a noise effect.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
public class LightController : SaveLoadMonoBehaviour
{
    public new Light light;

    public string SaveKey;

    public float intensity;

    void Awake()
    {
        Load();
    }

    public override void Save(bool commit)
    {
        SetData(SaveKey + "Intensity", light.intensity);
        SetData(SaveKey + "ColorR", light.color.r);
        SetData(SaveKey + "ColorG", light.color.g);
        SetData(SaveKey + "ColorB", light.color.b);
        SetData(SaveKey + "ColorA", light.color.a);
        SaveData();
    }

    public override void Load()
    {
        // A missing intensity loads as 0, while each missing color channel falls back to the
        // light's current color.
        light.intensity = GetData<float>(SaveKey + "Intensity", 0);
        light.color = new Color(GetData<float>(SaveKey + "ColorR", light.color.r),
            GetData<float>(SaveKey + "ColorG", light.color.g),
            GetData<float>(SaveKey + "ColorB", light.color.b),
            GetData<float>(SaveKey + "ColorA", light.color.a));
    }

    public void SetIntensity(float intensity)
    {
        this.intensity = intensity;
        light.intensity = intensity;
        Save(true);

        // The string form of StopCoroutine matches the string-started coroutine, so each new
        // intensity cancels any running flicker; an intensity of 0 leaves none running.
        StopCoroutine("OnCoroutine");
        if(intensity != 0)
        {
            StartCoroutine("OnCoroutine");
        }
    }

    public void SetColor(Color color)
    {
        light.color = color;
        Save(true);
    }

    public void On()
    {

    }

    public void Off()
    {

    }
    IEnumerator OnCoroutine()
    {        
        // Five rounds: integer Random.Range(1, 3) gives one or two dips to 70–90% of intensity,
        // each lasting up to 0.3 s, then an integer pause of 1 to 4 seconds.
        for (int i = 0; i < 5; i++)
        {
            int count = Random.Range(1, 3);
            for (int j = 0; j < count; j++)
            {
                light.intensity = intensity * Random.Range(0.7f, 0.9f);
                yield return new WaitForSeconds(Random.Range(0, 0.3f));
                GameManager.Sound.PlaySE(Sounds.se_lightnoiz);
                light.intensity = intensity;
            }
            yield return new WaitForSeconds(Random.Range(1, 5));
        }
    }
}
