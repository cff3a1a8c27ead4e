/*
 * Answers questions about collected trumpet parts by comparing each level's config list of
 * available parts with the level model's collected list. It walks DataBank.levelOrder and looks
 * each name up in both dictionaries, so every listed level must have an entry in both. It also
 * clears parts from one level or drops up to two parts at random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrumpetPartsManager {

    private DataBank _dataBank;

    public TrumpetPartsManager(DataBank pDataBank)
    {
        _dataBank = pDataBank;
    }

    /// <summary>
    /// Keeps scanning after the first missing part and returns false if any part is missing.
    /// </summary>
    public bool areAllTrumpetsCollected()
    {
        bool allCollected = true;
        foreach (string levelName in _dataBank.levelOrder)
        {
            foreach (string trumpetPartName in _dataBank.levelConfigDict[levelName].trumpet_parts_available)
            {
                if (!_dataBank.levelModelDict[levelName].collectedTrumpetParts.Contains(trumpetPartName))
                {
                    allCollected = false;
                }
            }
        }
        return allCollected;
    }

    /// <summary>
    /// Names are collected in level order. An empty list means every part is collected.
    /// </summary>
    public List<string> getMissingTrumptusNames()
    {
        List<string> missingTrumptus = new List<string>();
        foreach (string levelName in _dataBank.levelOrder)
        {
            foreach (string trumpetPartName in _dataBank.levelConfigDict[levelName].trumpet_parts_available)
            {
                if (!_dataBank.levelModelDict[levelName].collectedTrumpetParts.Contains(trumpetPartName))
                {
                    missingTrumptus.Add(trumpetPartName);
                }
            }
        }
        return missingTrumptus;
    }

    public void removeTrumptusPartsFromLevel(string levelId)
    {
        // A non-empty list is replaced with a fresh empty one.
        if (_dataBank.levelModelDict[levelId].collectedTrumpetParts.Count > 0)
        {
            _dataBank.levelModelDict[levelId].collectedTrumpetParts = new List<string>();
        }
    }

    // removes two random trumpet parts
    public void removeTwoRandomTrumptusParts()
    {
        for (int index = 0; index < 2; index++)
        {
            // The integer Random.Range excludes its upper bound. With 10 levels it picks an index
            // from 4 to 7. The same level can be picked twice, and a level with no parts removes
            // nothing, so fewer than two parts may go.
            int levelIndex = UnityEngine.Random.Range(4, _dataBank.levelOrder.Length - 2);
            if (_dataBank.levelModelDict[_dataBank.levelOrder[levelIndex]].collectedTrumpetParts.Count > 1)
            {
                _dataBank.levelModelDict[_dataBank.levelOrder[levelIndex]].collectedTrumpetParts.RemoveAt(UnityEngine.Random.Range(0, _dataBank.levelModelDict[_dataBank.levelOrder[levelIndex]].collectedTrumpetParts.Count));
            }
            else if (_dataBank.levelModelDict[_dataBank.levelOrder[levelIndex]].collectedTrumpetParts.Count > 0)
            {
                _dataBank.levelModelDict[_dataBank.levelOrder[levelIndex]].collectedTrumpetParts.RemoveAt(0);
            }
        }
    }
}
