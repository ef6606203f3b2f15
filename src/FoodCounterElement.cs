/*
 * Shows only the fruit object chosen by currentFruitIndex and exposes that fruit's value. It runs
 * in the editor too, so changing the index in the Inspector updates the display. An out-of-range
 * index is reverted to the last valid one.
 */
using EduUtils.Interface;
using UnityEngine;
using System;

[ExecuteInEditMode]
public class FoodCounterElement : MonoBehaviour
{
    [Range(0,7)]
    public int FruitType;

    public GameObject[] fruits;
    public float[] fruitValues;

    public int currentFruitIndex;
    [ReadOnly]
    public float value;

    private int oldFruitIndex = -1;

    private void Update()
    {
        if(currentFruitIndex != oldFruitIndex)
        {
            if (currentFruitIndex > fruits.Length - 1 || currentFruitIndex < 0)
            {
                currentFruitIndex = oldFruitIndex;
            }

            oldFruitIndex = currentFruitIndex;

            foreach(var fruit in fruits)
            {
                fruit.SetActive(false);
            }

            fruits[currentFruitIndex].SetActive(true);
            value = fruitValues[currentFruitIndex];
        }
    }
}
