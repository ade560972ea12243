/*
 * Holds the racket textures, images and icons in arrays indexed by master number, and keeps one
 * persistent copy of itself across scenes. Each lookup maps a racket id to its master number
 * through MstData. Any number outside an array falls back to index 0.
 */
using UnityEngine;

public class ModelInfomation : MonoBehaviour
{
    public static ModelInfomation Instance = null;

    [SerializeField] private Texture[] racketTextures;
    [SerializeField] private Sprite[] racketImages;
    [SerializeField] private Sprite[] racketIcons;

    /// <summary>
    /// The found objects include this one, so two or more means a copy already exists and this new
    /// one is destroyed. Otherwise it survives scene loads and becomes Instance.
    /// </summary>
    public void OnEnable()
    {
        GameObject[] sameTagObjects = GameObject.FindGameObjectsWithTag(gameObject.tag);
        if (sameTagObjects.Length >= 2)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }

    public void RacketTextureSet(Transform racketModel, int racketId)
    {
        int mstNumber = MstData.RacketMstNumberFromId(racketId);
        if (racketModel.childCount == 0)
        {
            return;
        }

        if (mstNumber < 0 || racketTextures.Length <= mstNumber)
        {
            mstNumber = 0;
        }


        // Only direct children are touched. Reading Renderer.material gives each child its own
        // material copy, so shared materials stay unchanged.
        foreach (Transform racketChild in racketModel)
        {
            if (racketChild.GetComponent<Renderer>() != null)
            {
                racketChild.GetComponent<Renderer>().material.SetTexture("_MainTex", racketTextures[mstNumber]);
            }
        }
    }

    public Sprite GetRacketSprite(int racketId)
    {
        int mstNumber = MstData.RacketMstNumberFromId(racketId);
        if (mstNumber < 0 || racketImages.Length <= mstNumber)
        {
            mstNumber = 0;
        }

        return racketImages[mstNumber];
    }

    public Sprite GetRacketIcon(int racketId)
    {
        int mstNumber = MstData.RacketMstNumberFromId(racketId);
        if (mstNumber < 0 || racketIcons.Length <= mstNumber)
        {
            mstNumber = 0;
        }

        return racketIcons[mstNumber];
    }
}
