/*
 * Drops the fruit cubes that make up a spin's result, one at a time in random columns, then clears
 * the decoy cubes and ends the spin. StartSpawning sets up one fill counter per reel column and
 * starts Spawn. Each step of Spawn does one of two things: it drops a real cube into the next free
 * row of a random unfinished column, taking its symbol from the payout grid, or it drops a decoy
 * under falseCubesContainer. When every column holds mNumberOfRows real cubes, ClearFlaseCubes
 * removes the decoys one by one and then calls GReelsController.EndSpin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GamesClasses;

public class FruitsGenerator : Singleton<FruitsGenerator>
{
    /// <summary>
    /// Counts the real cubes a column has received. An entry leaves the list once its column is
    /// full, so after the first removal a list position no longer equals the column number.
    /// </summary>
    private class InsertedFruitsPerColumn
    {
        public int columnNumber;
        public int nrOfInsertedFruits;
        public InsertedFruitsPerColumn(int rownumber, int nrOfInsertedFruits)
        {
            this.columnNumber = rownumber;
            this.nrOfInsertedFruits = nrOfInsertedFruits;
        }
    }

    public GameObject mSpawningCorner;
    public GameObject falseCubesContainer;

    /// <summary>
    /// World size of one cube. It is the spacing both between columns and between stacked rows.
    /// </summary>
    public const float cubeSize = 0.4f;

    public float mTimeForFalling;

    List<InsertedFruitsPerColumn> numberOfFruitsInsertedOnColumn;

    public void StartSpawning()
    {
        // Creates one counter per reel, so mNumberOfReals must match the number of reels and the
        // columns of the payout grid.
        numberOfFruitsInsertedOnColumn = new List<InsertedFruitsPerColumn>();
        for (int i = 0; i < GReelsController.Instance.mNumberOfReals; i++)
        {
            numberOfFruitsInsertedOnColumn.Add(new InsertedFruitsPerColumn(i, 0));
        }
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(1.2f);
        while (numberOfFruitsInsertedOnColumn.Count > 0)
        {
            int spawnedColumnPosition = -1;
            // Random.Range with ints excludes the maximum, so this gives 0, 1 or 2. Any nonzero
            // value converts to true, so about two of every three steps drop a real cube.
            if (System.Convert.ToBoolean(Random.Range(0, 3)))
            {
                spawnedColumnPosition = Random.Range(0, numberOfFruitsInsertedOnColumn.Count);
                int spawnedColumn = numberOfFruitsInsertedOnColumn[spawnedColumnPosition].columnNumber;
                // Payout rows count from the top while cubes stack from the bottom. The first cube
                // in a column (count 0) takes row 2 at the corner's height, and the third (count
                // 2) takes row 0, 0.8 units higher.
                int spawnedRow = 2 - numberOfFruitsInsertedOnColumn[spawnedColumnPosition].nrOfInsertedFruits;
                Vector3 cubePosition = new Vector3(mSpawningCorner.transform.position.x + cubeSize * spawnedColumn, mSpawningCorner.transform.position.y + cubeSize * numberOfFruitsInsertedOnColumn[spawnedColumnPosition].nrOfInsertedFruits, mSpawningCorner.transform.position.z);
                Quaternion cubeRotation = Quaternion.identity;
                GameObject fruitObj = ObjectPool.Instance.GetObjectForType(PoolableObjectsType.CubeFruitFalling, false);
                if (null != fruitObj)
                {
                    fruitObj.transform.position = cubePosition;
                    fruitObj.transform.rotation = cubeRotation;
                    fruitObj.transform.parent = GReelsController.Instance.reels[spawnedColumn].symbolsColumn.transform;
                    // Only y stays free, so the cube falls straight down its column without
                    // turning. GReelsController lifts these constraints before the next clear.
                    fruitObj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
                    GamesClasses.SymbolID symbolID = GReelsController.Instance.mReelsPayout.gameSymbolsID[spawnedColumn][spawnedRow];
                    fruitObj.GetComponent<IceCubeScript>().AsignSimbolWinSymbol(symbolID);
                }
                else
                {
                    Debug.Log("Error");
                }
                numberOfFruitsInsertedOnColumn[spawnedColumnPosition].nrOfInsertedFruits++;
                // A full column leaves the list, so later random picks only land on columns with
                // free rows, and the while loop ends once the list is empty.
                if (numberOfFruitsInsertedOnColumn[spawnedColumnPosition].nrOfInsertedFruits >= GReelsController.mNumberOfRows)
                {
                    numberOfFruitsInsertedOnColumn.RemoveAt(spawnedColumnPosition);
                    if (numberOfFruitsInsertedOnColumn.Count == 0)
                    {
                        spawnedColumnPosition = -1;
                        break;
                    }
                }
            }
            else
            {
                // A decoy uses a random unfinished column, but it always starts at the corner's
                // height and does not advance that column's counter.
                spawnedColumnPosition = Random.Range(0, numberOfFruitsInsertedOnColumn.Count);
                Vector3 cubePosition = new Vector3(mSpawningCorner.transform.position.x + cubeSize * numberOfFruitsInsertedOnColumn[spawnedColumnPosition].columnNumber, mSpawningCorner.transform.position.y, mSpawningCorner.transform.position.z);
                Quaternion cubeRotation = Quaternion.identity;
                GameObject fruitObj = ObjectPool.Instance.GetObjectForType(PoolableObjectsType.CubeFruitFallingFalse, false);
                fruitObj.transform.position = cubePosition;
                fruitObj.transform.rotation = cubeRotation;
                fruitObj.transform.parent = falseCubesContainer.transform;
                // Picks an integer from 1 to 12, since the upper bound is excluded.
                GamesClasses.SymbolID symbolID = (GamesClasses.SymbolID)Random.Range(1, 13);
                fruitObj.GetComponent<IceCubeScript>().AsignSimbolWinSymbol(symbolID);
                fruitObj.GetComponent<IceCubeScript>().ResetIceCube();

            }

            yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
        }

        StartCoroutine(ClearFlaseCubes());
    }

    IEnumerator ClearFlaseCubes()
    {
        yield return new WaitForSeconds(0.3f);
        // The child count is read again on every pass, so the loop ends only when the container
        // reports no children.
        while (falseCubesContainer.transform.childCount > 0)
        {
            int childNumber = Random.Range(0, falseCubesContainer.transform.childCount);
            Transform objTrans = falseCubesContainer.transform.GetChild(childNumber);
            objTrans.gameObject.GetComponent<IceCubeScript>().DeactivateFruit();
            Vector3 screenPoint = Camera.main.WorldToViewportPoint(objTrans.position);
            // An explosion appears only for cubes inside the viewport; z above zero means the
            // point is in front of the camera.
            if (screenPoint.z > 0 && screenPoint.x > 0 && screenPoint.x < 1 && screenPoint.y < 1 && screenPoint.y > 0)
            {
                GameObject smallExplosion = ObjectPool.Instance.GetObjectForType(PoolableObjectsType.SmallExplosionIceFruits, true);
                if (null != smallExplosion)
                {
                    smallExplosion.transform.position = objTrans.position;
                    smallExplosion.transform.rotation = objTrans.rotation;
                }
            }
            yield return new WaitForSeconds(Random.Range(0.05f, 0.2f));
        }
        yield return new WaitForSeconds(0.2f);
        // Hands control back to the reels controller, which reads the final cube heights.
        GReelsController.Instance.EndSpin();
    }


}
