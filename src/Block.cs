/*
 * Holds one block piece of the level. Move shifts the block left along local x by a given
 * distance. Active maps to the GameObject's active state. Reset passes a reset on to every direct
 * child that has an Obstacle component. Each block carries a Layer tag, an Identifier tag and a
 * size that defaults to 512, and the Identifier enum splits block kinds into fixed numeric ranges.
 */
using UnityEngine;

public class Block : MonoBehaviour
{    
    public Layer layer;
    public Identifier id;
    public float size = 512;

    /// <summary>
    /// The getter reads activeInHierarchy, so it reports false when a parent is inactive even if
    /// this block's own flag is on. The setter changes only the block's own flag.
    /// </summary>
    public bool Active
    {
        get
        {
            return gameObject.activeInHierarchy;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Subtracts the distance from local x. For example, x = 512 and Move(10) gives 502. A negative
    /// distance moves the block right.
    /// </summary>
    public void Move(float distance)
    {
        Vector3 pos = transform.localPosition;
        pos.x -= distance;
        transform.localPosition = pos;
    }

    /// <summary>
    /// Only direct children are visited, not grandchildren, and children without an Obstacle
    /// component are skipped.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Obstacle obs = transform.GetChild(i).GetComponent<Obstacle>();
            if (obs)
            {
                obs.Reset();
            }
        }
    }

    public enum Layer
    {
        ForegroundLayer,
        ObstacleLayer,
        BackgroundLayer
    }

    /// <summary>
    /// The explicit values pin each group to a fixed start: background 1–15, easy fuel 16–23, easy
    /// obstacle 24–39, medium 40–55, hard 56–71 and turbo 72–87, with EmptyBlock01 at 0. If a
    /// member is added to the end of a full group, it takes the next group's first value, and C#
    /// accepts the duplicate without a warning.
    /// </summary>
    public enum Identifier
    {
        EmptyBlock01,

        BG_Block01 = 1,
        BG_Block02,
        BG_Block03,
        BG_Block04,
        BG_Block05,
        BG_Block06,
        BG_Block07,
        BG_Block08,
        BG_Block09,
        BG_Block10,
        BG_Block11,
        BG_Block12,
        BG_Block13,
        BG_Block14,
        BG_Block15,

        EasyFuelBlock01 = 16,
        EasyFuelBlock02,
        EasyFuelBlock03,
        EasyFuelBlock04,
        EasyFuelBlock05,
        EasyFuelBlock06,
        EasyFuelBlock07,
        EasyFuelBlock08,

        EasyObstacleBlock01 = 24,
        EasyObstacleBlock02,
        EasyObstacleBlock03,
        EasyObstacleBlock04,
        EasyObstacleBlock05,
        EasyObstacleBlock06,
        EasyObstacleBlock07,
        EasyObstacleBlock08,
        EasyObstacleBlock09,
        EasyObstacleBlock10,
        EasyObstacleBlock11,
        EasyObstacleBlock12,
        EasyObstacleBlock13,
        EasyObstacleBlock14,
        EasyObstacleBlock15,
        EasyObstacleBlock16,

        MediObstacleBlock01 = 40,
        MediObstacleBlock02,
        MediObstacleBlock03,
        MediObstacleBlock04,
        MediObstacleBlock05,
        MediObstacleBlock06,
        MediObstacleBlock07,
        MediObstacleBlock08,
        MediObstacleBlock09,
        MediObstacleBlock10,
        MediObstacleBlock11,
        MediObstacleBlock12,
        MediObstacleBlock13,
        MediObstacleBlock14,
        MediObstacleBlock15,
        MediObstacleBlock16,

        HardObstacleBlock01 = 56,
        HardObstacleBlock02,
        HardObstacleBlock03,
        HardObstacleBlock04,
        HardObstacleBlock05,
        HardObstacleBlock06,
        HardObstacleBlock07,
        HardObstacleBlock08,
        HardObstacleBlock09,
        HardObstacleBlock10,
        HardObstacleBlock11,
        HardObstacleBlock12,
        HardObstacleBlock13,
        HardObstacleBlock14,
        HardObstacleBlock15,
        HardObstacleBlock16,

        TurboBlock01 = 72,
        TurboBlock02,
        TurboBlock03,
        TurboBlock04,
        TurboBlock05,
        TurboBlock06,
        TurboBlock07,
        TurboBlock08,
        TurboBlock09,
        TurboBlock10,
        TurboBlock11,
        TurboBlock12,
        TurboBlock13,
        TurboBlock14,
        TurboBlock15,
        TurboBlock16,
    }
}
