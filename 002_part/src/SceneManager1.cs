/*
 * Restyles the scene for a season and time of day by swapping textures on six materials, setting
 * the skybox, and tinting and dimming the directional light. Start reads GPSeason and applies one
 * of six presets through changeSeason, and Update lets the number keys 1 and 2 step through the
 * presets. The materials are shared assets, so a texture swap changes every renderer that uses
 * them at once.
 */
using UnityEngine;
using System;
public class SceneManager1 : MonoBehaviour {

    /// <summary>
    /// Preset names in the order the keys step through them. changeSeason chooses its branch by
    /// name, so an index only has an effect if its name here matches a branch.
    /// </summary>
    string[] season;
    /// <summary>
    /// Preset index for key stepping. Start never sets it, so the first key press steps from 0
    /// whatever preset GPSeason chose.
    /// </summary>
    int index;
    string mySeason;
    public Material ground;
    public Material trees;
    public Material ground_rocks;
    public Material side_rocks;
    public Material water_rocks;
    public Material flowers;

    // Ground Spring
    public Texture2D spring_Ground;
    public Texture2D spring_Trees;
    public Texture2D spring_ground_rocks;
    public Texture2D spring_side_rocks;
    public Texture2D spring_water_rocks;
    public Texture2D spring_flowers;

    // Ground Snow
    public Texture2D snow_Ground;
    public Texture2D snow_Trees;
    public Texture2D snow_ground_rocks;
    public Texture2D snow_side_rocks;
    public Texture2D snow_water_rocks;
    public Texture2D snow_flowers;

    // Ground Autumn
    public Texture2D autumn_Ground;
    public Texture2D autumn_Trees;
    public Texture2D autumn_ground_rocks;
    public Texture2D autumn_side_rocks;
    public Texture2D autumn_water_rocks;
    public Texture2D autumn_flowers;
    public Material currentSkybox;
    public Material spring;
    public Material spring_dusk;
    public Material snow;
    public Material snow_dusk;
    public Material autumn;
    public Material autumn_dusk;

    public Light directionalLightObj;
    // DirectionLight Spring Day colors
    public Color32 DirectionLightColor_SpringDay;
    // DirectionLight Spring Dust colors
    public Color32 DirectionLightColor_SpringDust;
    // DirectionLight Snow Day colors
    public Color32 DirectionLightColor_SnowDay;
    // DirectionLight Snow Dust colors
    public Color32 DirectionLightColor_SnowDust;
    // DirectionLight Autumn Day colors
    public Color32 DirectionLightColor_AutumnDay;
    // DirectionLight Autumn Dust colors
    public Color32 DirectionLightColor_AutumnDust;
    /// <summary>
    /// Particle effect that only the snow preset starts.
    /// </summary>
    public ParticleSystem SnowEffect;

    void Start()
    {
        
        
	    // Stopped before any preset is applied, so only a snow preset can start it.
	    SnowEffect.Stop(true);
        season = new string[6];
        season[0] = "spring";
        season[1] = "spring_dusk";
        season[2] = "snow";
        season[3] = "snow_dusk";
        season[4] = "autumn";
        season[5] = "autumn_dusk";
        
        // GPSeason values other than Spring, Snow and Autumn apply no preset, which leaves
        // materials, skybox and light as they are. Autumn selects index 5, the autumn_dusk preset.
        if (PlayerPrefs.GetString("GPSeason").Equals("Spring"))
        {
            mySeason = season[0];
            changeSeason(0);
        }
        else if (PlayerPrefs.GetString("GPSeason").Equals("Snow"))
        {
            mySeason = season[2];
            changeSeason(2);
        }
        else if (PlayerPrefs.GetString("GPSeason").Equals("Autumn"))
        {
            mySeason = season[5];
            changeSeason(5);
        }
        
    }
    /// <summary>
    /// Each branch sets all six textures, the skybox and the light's color and intensity, so those
    /// results do not depend on the previous preset. An index outside 0 to 5 throws on the array
    /// lookup.
    /// </summary>
    void changeSeason(int indexer)
    {
        mySeason = season[indexer];
        //ground
        if (mySeason.Equals("spring"))
        {
            ground.mainTexture = spring_Ground;
            trees.mainTexture = spring_Trees;
            ground_rocks.mainTexture = spring_ground_rocks;
            side_rocks.mainTexture = spring_side_rocks;
            water_rocks.mainTexture = spring_water_rocks;
            flowers.mainTexture = spring_flowers;
            // apply material for skybox

            RenderSettings.skybox = spring;
            // adding directional lighting
            directionalLightObj.intensity = 1f;

            directionalLightObj.color = DirectionLightColor_SpringDay;
        }
        else if (mySeason.Equals("spring_dusk"))
        {
            ground.mainTexture = spring_Ground;
            trees.mainTexture = spring_Trees;
            ground_rocks.mainTexture = spring_ground_rocks;
            side_rocks.mainTexture = spring_side_rocks;
            water_rocks.mainTexture = spring_water_rocks;
            flowers.mainTexture = spring_flowers;
            // apply material for skybox
            RenderSettings.skybox = spring_dusk;
            // adding directional lighting
            directionalLightObj.color = DirectionLightColor_SpringDust;
            directionalLightObj.intensity = 1f;
        }
        else if (mySeason.Equals("snow"))
        {
            ground.mainTexture = snow_Ground;
            trees.mainTexture = snow_Trees;
            ground_rocks.mainTexture = snow_ground_rocks;
            side_rocks.mainTexture = snow_side_rocks;
            water_rocks.mainTexture = snow_water_rocks;
            flowers.mainTexture = snow_flowers;
            // apply material for skybox
            RenderSettings.skybox = snow;
            // adding directional lighting
            directionalLightObj.color = DirectionLightColor_SnowDay;
            directionalLightObj.intensity = 0.6f;
            // No other branch calls Stop, so once the snow preset runs, the particles keep playing
            // through later key changes.
            SnowEffect.Play(true);
        }
        else if (mySeason.Equals("snow_dusk"))
        {
            ground.mainTexture = snow_Ground;
            trees.mainTexture = snow_Trees;
            ground_rocks.mainTexture = snow_ground_rocks;
            side_rocks.mainTexture = snow_side_rocks;
            water_rocks.mainTexture = snow_water_rocks;
            flowers.mainTexture = snow_flowers;
            // apply material for skybox
            RenderSettings.skybox = snow_dusk;
            // adding directional lighting
            directionalLightObj.color = DirectionLightColor_SnowDust;
            directionalLightObj.intensity = 0.6f;
        }
        else if (mySeason.Equals("autumn"))
        {
            ground.mainTexture = autumn_Ground;
            trees.mainTexture = autumn_Trees;
            ground_rocks.mainTexture = autumn_ground_rocks;
            side_rocks.mainTexture = autumn_side_rocks;
            water_rocks.mainTexture = autumn_water_rocks;
            flowers.mainTexture = autumn_flowers;
            // apply material for skybox
            RenderSettings.skybox = autumn;
            // adding directional lighting
            directionalLightObj.color = DirectionLightColor_AutumnDay;
            directionalLightObj.intensity = 1f;
            
        }
        else if (mySeason.Equals("autumn_dusk"))
        {
            ground.mainTexture = autumn_Ground;
            trees.mainTexture = autumn_Trees;
            ground_rocks.mainTexture = autumn_ground_rocks;
            side_rocks.mainTexture = autumn_side_rocks;
            water_rocks.mainTexture = autumn_water_rocks;
            flowers.mainTexture = autumn_flowers;
            // apply material for skybox
            RenderSettings.skybox = autumn_dusk;
            // adding directional lighting
            directionalLightObj.color = DirectionLightColor_AutumnDust;
            // This preset uses intensity 5.16, while the other five use 1 or 0.6.
            directionalLightObj.intensity = 5.16f;
            
        }
    }

    void Update()
    {
        // This section is for testing the season change
        if (Input.GetKeyUp(KeyCode.Alpha1))
        {
            // index always stays within 0 to 5, so this test always passes. Decrementing from 0
            // clamps back to 0 and re-applies spring.
            if (index < season.Length)
            {
                index--;
                if (index < 0)
                {
                    index = 0;
                }
            }
            changeSeason(index);
        }
        else if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            if (index < season.Length)
            {
                // Stepping past the last preset clamps to 5, so pressing 2 at index 5 re-applies
                // autumn_dusk.
                index++;
                if (index > season.Length - 1)
                {
                    index = 5;
                }
            }
            changeSeason(index);
        }

    }

}
