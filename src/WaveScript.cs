/*
 * Simulates a water surface along the top edge of a mesh as a row of damped springs, one per top
 * vertex, and writes the heights back into the mesh on every physics step. SpawnWater finds the
 * top height and fills parallel x, height and velocity arrays, keeping each column's mesh vertex
 * index. FixedUpdate pulls every column toward baseheight, spreads height differences to
 * neighbouring columns and then calls UpdateMeshes. The generateWaves coroutine kicks a block of
 * columns with waveSternth once per second. OnEnable restarts it after a re-enable, and
 * ExploasionWave and setvelocitees inject velocity directly.
 */
using GamesClasses;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveScript : MonoBehaviour
{
    public bool haveLineRendere = false;
    public LineRenderer topLine;

    public bool haveBoxColider = false;
    private BoxCollider boxCollider;

    public Material lineRendererMaterial;

    /// <summary>
    /// Spring stiffness toward the rest height, velocity damping, and the fraction of a height
    /// difference passed to each neighbour per pass.
    /// </summary>
    public float springconstant = 0.02f;
    public float damping = 0.04f;
    public float spread = 0.1f;

    float[] xpositions;
    float[] ypositions;
    float[] velocities;
    float[] accelerations;
    /// <summary>
    /// Maps each simulated column to the index of its vertex in the mesh.
    /// </summary>
    int[] upVerticesIdexes;

    public enum GenerateWavesTyte { LEFT = 0, CENTER = 1, RANDOM = 2 };
    public GenerateWavesTyte waveType;
    public float waveSternth = -0.1f;

    bool waveStarted;

    int lastMovedVertice;
    int count;

    Mesh mesh;

    /// <summary>
    /// Rest height the springs pull toward; SpawnWater sets it to the top vertex height.
    /// </summary>
    float baseheight = 0;
    /// <summary>
    /// OnEnable runs before Start on the first activation, so this flag stops it from starting a
    /// second coroutine that Start already starts.
    /// </summary>
    bool firsTime = true;

    // Use this for initialization
    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;

        SpawnWater();
        StartCoroutine("generateWaves");
        firsTime = false;
    }

    void OnEnable()
    {
        // waveStarted is cleared in OnDisable, so only a re-enable after the first one restarts
        // the coroutine.
        if (!waveStarted && !firsTime)
        {
            StartCoroutine("generateWaves");
        }
    }

    void OnDisable()
    {
        waveStarted = false;
    }

    void FixedUpdate()
    {
        for (int i = 0; i < xpositions.Length; i++)
        {
            // Example: with springconstant 0.02, a column 0.1 above rest and no velocity, force is
            // 0.002 and acceleration -0.002. The height moves by the old velocity before the
            // velocity is updated.
            float force = springconstant * (ypositions[i] - baseheight) + velocities[i] * damping;
            accelerations[i] = -force;
            ypositions[i] += velocities[i];
            velocities[i] += accelerations[i];
            if (haveLineRendere)
                topLine.SetPosition(i, new Vector3(xpositions[i], ypositions[i], -1));
        }
        // The collider centre follows the height of the first column.
        if (haveBoxColider)
            boxCollider.center = new Vector3(boxCollider.center.x, ypositions[0], boxCollider.center.z);

        //Propagate
        float[] leftDeltas = new float[xpositions.Length];
        float[] rightDeltas = new float[xpositions.Length];
        // Eight spreading passes per step carry a disturbance further along the surface each
        // frame.
        for (int j = 0; j < 8; j++)
        {
            // Deltas are applied to velocities at once, but heights change only in the second
            // loop, so every pass reads heights from before that pass.
            for (int i = 0; i < xpositions.Length; i++)
            {
                if (i > 0)
                {
                    leftDeltas[i] = spread * (ypositions[i] - ypositions[i - 1]);
                    velocities[i - 1] += leftDeltas[i];
                }
                if (i < xpositions.Length - 1)
                {
                    rightDeltas[i] = spread * (ypositions[i] - ypositions[i + 1]);
                    velocities[i + 1] += rightDeltas[i];
                }
            }

            for (int i = 0; i < xpositions.Length; i++)
            {
                if (i > 0)
                    ypositions[i - 1] += leftDeltas[i];
                if (i < xpositions.Length - 1)
                    ypositions[i + 1] += rightDeltas[i];
            }
        }

        //Update the mesh
        UpdateMeshes();
    }

    public void SpawnWater()
    {
        Vector3[] vertices = mesh.vertices;

        // The column arrays get half the vertex count; accelerations gets the full count.
        xpositions = new float[vertices.Length / 2];
        ypositions = new float[vertices.Length / 2];
        velocities = new float[vertices.Length / 2];
        upVerticesIdexes = new int[vertices.Length / 2];
        accelerations = new float[vertices.Length];

        if (haveLineRendere)
        {
            topLine.material = lineRendererMaterial;
            topLine.SetVertexCount(xpositions.Length);
            topLine.SetWidth(0.01f, 0.01f);
            topLine.useWorldSpace = false;
        }

        if (haveBoxColider)
        {
            boxCollider = gameObject.AddComponent<BoxCollider>();
            boxCollider.size = new Vector3(4, 0, 2);
        }

        float maxY = 0;
        float minY = 0;
        // The first vertex seeds both bounds, and the loop stops at the first vertex that is
        // higher or lower. Example: heights 1, -1 keep maxY at 1; heights -1, -1, 1 set maxY to 1.
        foreach (Vector3 vert in vertices)
        {
            //find the top vertice
            if (minY == 0 && maxY == 0)
            {
                minY = maxY = vert.y;
            }
            else
            {
                if (vert.y > maxY)
                {
                    maxY = vert.y;
                    break;
                }
                else
                    if (vert.y < minY)
                {
                    minY = vert.y;
                    break;
                }
            }
        }

        baseheight = maxY;

        int countTopVertices = 0;
        for (int i = 0; i < vertices.Length; i++)
        {
            // Exact float equality selects the top row, whose vertices share the same height as
            // maxY.
            if (vertices[i].y == maxY)
            {
                //store top vertices in the list       
                xpositions[countTopVertices] = vertices[i].x;
                ypositions[countTopVertices] = vertices[i].y;
                if (haveLineRendere)
                     topLine.SetPosition(countTopVertices, new Vector3(xpositions[countTopVertices], ypositions[countTopVertices], -1));
                accelerations[countTopVertices] = 0;
                velocities[countTopVertices] = 0;
                upVerticesIdexes[countTopVertices] = i;
                countTopVertices++;
            }
        }
    }

    public void moveVertices()
    {
        Vector3[] vertices = mesh.vertices;

        List<Vector3> list = new List<Vector3>();

        count = 0;
        foreach (Vector3 vert in vertices)
        {
            list.Add(vert);
        }

        // Runs once: lifts one randomly chosen vertex, with an index from 0 to Length - 2, by
        // deltaTime units.
        for (var i = 0; i < 1; i++)
        {
            list[UnityEngine.Random.Range(0, vertices.Length - 1)] += Vector3.up * Time.deltaTime;
        }
        mesh.vertices = list.ToArray();

        mesh.RecalculateBounds();
    }

    /// <summary>
    /// Only the top-row vertices are written back; all other vertices stay as they are.
    /// </summary>
    public void UpdateMeshes()
    {
        Vector3[] vertices = mesh.vertices;

        for (int i = 0; i < upVerticesIdexes.Length; i++)
        {
            vertices[upVerticesIdexes[i]].x = xpositions[i];
            vertices[upVerticesIdexes[i]].y = ypositions[i];
        }

        mesh.vertices = vertices;
        mesh.RecalculateBounds();
    }

    public void setvelocitees()
    {
        // Sets eight columns around the middle; with 40 columns these are 16 to 23.
        for (int i = xpositions.Length / 2 - 4; i < xpositions.Length / 2 + 4; i++)
        {
            velocities[i] = 0.05f;
        }
    }

    IEnumerator generateWaves()
    {
        waveStarted = true;
        while (true)
        {
            // LEFT always kicks columns 0 to 7. RANDOM picks a start in [4, Length - 4) so its
            // window of columns start - 4 to start + 3 stays in range. CENTER picks within 20
            // columns of the middle; with 100 columns the start is 30 to 69.
            int startIndex = 4;
            switch (waveType)
            {
                case GenerateWavesTyte.LEFT:
                    startIndex = 4;
                    for (int i = 0; i < startIndex + 4; i++)
                        velocities[i] = waveSternth;
                    break;
                case GenerateWavesTyte.RANDOM:
                    startIndex = UnityEngine.Random.Range(4, xpositions.Length - 4);
                    for (int i = startIndex - 4; i < startIndex + 4; i++)
                        velocities[i] = waveSternth;
                    break;
                case GenerateWavesTyte.CENTER:
                    startIndex = UnityEngine.Random.Range(xpositions.Length / 2 - 20, xpositions.Length / 2 + 20);
                    for (int i = startIndex - 4; i < startIndex + 4; i++)
                        velocities[i] = waveSternth;
                    break;
            }
            // One kick per second while the coroutine runs.
            yield return new WaitForSeconds(1f);
        }
    }

    public void ExploasionWave()
    {
        // The kick is ten times waveSternth with the sign reversed; with the default -0.1 every
        // column in the window gets +1.
        int middle = UnityEngine.Random.Range(xpositions.Length / 2 - 10, xpositions.Length / 2 + 10);
        for (int i = middle - 4; i < middle + 4; i++)
        {
            velocities[i] = -waveSternth * 10;
        }
    }
}
