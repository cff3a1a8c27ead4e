/*
 * Loads a level from its XML description and turns each entry into WorldObject records handed to
 * PoolManager, plus a few GameConst globals and background, grass and player settings. Init must
 * run first, because it fills the name translation table and fetches the pool that every add
 * method writes into. loadLevel makes one pass over the root's child nodes and sends each
 * gameObject entry to a dust, player, trumpet or general handler. Dust path groups and trumpets
 * are only gathered into trumpetDict and dustsDict during that pass. After the pass, one random
 * candidate per group or name is chosen and added to the pool.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class LevelLoader : MonoBehaviour
{
    private XmlDocument xmldoc = new XmlDocument();
    private XmlNode xmlNode;
    private XmlNode currentNode;
    
    private GameObject currGameObj;

    private PoolManager _poolManager;

    public GameObject playerObject;
    public BackgroundController backgroundController;
    public GrassController grassController;

    private PlayerEndGameManager _playerEndGameManager;

    public LanternController lanternControler;

    // maps old obstacle names used in level files to current object names
    private Dictionary<string, string> _translationObstacle = new Dictionary<string, string>();

    /// <summary>
    /// Keyed by the translated trumpet name; each list holds every placement the file gives for
    /// that name, and addRandomTrumpetsToPool later pools one of them.
    /// </summary>
    private Dictionary<string, List<WorldObject>> trumpetDict = new Dictionary<string, List<WorldObject>>();
    /// <summary>
    /// Keyed by dustPathGroup (never 0, since group 0 is placed at once); each list holds
    /// alternative dust paths, and addRandomDustPathsToPool pools the dusts of one of them.
    /// </summary>
    private Dictionary<int, List<DustSpline>> dustsDict = new Dictionary<int, List<DustSpline>>();

    /// <summary>
    /// The translation table has to exist before loadLevel so renamed obstacles resolve, and
    /// _poolManager must be set before any add method runs.
    /// </summary>
    public void Init()
    {
        createTranslationDictionary();
        _poolManager = PoolManager.Instance;
        _playerEndGameManager = playerObject.GetComponent<PlayerEndGameManager>();
        lanternControler.initController(GameConst.levelName);
        loadLevel();
    }

    /// <summary>
    /// A level name of "levelA" is looked up as the text asset Levels/levelA, and otherwise as
    /// levelA.xml in the persistent data folder.
    /// </summary>
    public void loadLevel()
    {
        xmldoc = new XmlDocument();        
        string url = "Levels/" + GameConst.levelName;

        TextAsset txtAsset = (TextAsset)Resources.Load(url, typeof(TextAsset));

        string savedLevel = GetAssetPath() + GameConst.levelName + ".xml";
        // With neither source the method returns at once, so nothing is pooled and no GameConst
        // value is changed.
        if (txtAsset == null && !File.Exists(savedLevel))
        {
            return;
        }

        // When both sources exist, the bundled text asset wins over the saved file.
        if (txtAsset != null)
            xmldoc = RyXmlTools.loadXml(txtAsset);
        else
            xmldoc.LoadXml(File.ReadAllText(savedLevel));
        
        // Only the children of this first node are read as level entries.
        xmlNode = xmldoc.FirstChild;

        for (int nodeIndex = 0; nodeIndex < xmlNode.ChildNodes.Count; nodeIndex++)
        {
            // All per-entry values are reset for every node, so a value from one entry can never
            // carry over to the next.
            string gameObjectName = string.Empty;
            Vector3 gameObjectPosition = new Vector3();
            Vector3 gameObjectRotation = new Vector3();
            Vector3 gameObjectScale = new Vector3();
            float tweenSpeed = 0f;
            bool attachToBG = false;
            int layer = -99;

            int dustGroup = 0;
            int dustCount = 0;
            float dustRand = 0;
            int dustPathGroup = 0;

            List<Vector3> tweenVector = new List<Vector3>();

            // Attributes here are read by position, not by name: the first must be maxDust and the
            // second percentOfColoredBg, and in any other order the matching value stays "0". The
            // node is expected to have at least two attributes.
            if (xmlNode.ChildNodes[nodeIndex].Name == "properties" || xmlNode.ChildNodes[nodeIndex].Name == "prop")
            {
                string maxDust = "0";
                string bgSize = "0";
                if (xmlNode.ChildNodes[nodeIndex].Attributes[0].Name == "maxDust")
                {
                    maxDust = xmlNode.ChildNodes[nodeIndex].Attributes[0].Value;
                }

                if (xmlNode.ChildNodes[nodeIndex].Attributes[1].Name == "percentOfColoredBg")
                {
                    bgSize = xmlNode.ChildNodes[nodeIndex].Attributes[1].Value;
                }

                int bgPercent = 0;
                int maxDustCount = 0;
                
                // For example percentOfColoredBg="25" gives 0.25; a value such as "25.5" fails
                // TryParse and leaves the global as it was.
                if (int.TryParse(bgSize, out bgPercent))
                {
                    GameConst.backgroundStartSizeInPercen = bgPercent / 100f;
                }
                
                if (int.TryParse(maxDust, out maxDustCount))
                {
                    GameConst.maxDustInLevel = maxDustCount;
                }
            }
            else if(xmlNode.ChildNodes[nodeIndex].Name == "background" || xmlNode.ChildNodes[nodeIndex].Name == "bg")
            {
                // Only the first attribute is checked, so the background name must come first on
                // the node.
                if (xmlNode.ChildNodes[nodeIndex].Attributes[0].Name == "name" || 
                    xmlNode.ChildNodes[nodeIndex].Attributes[0].Name == "id")
                {
                    backgroundController.setBackground(xmlNode.ChildNodes[nodeIndex].Attributes[0].Value);
                }
            }
            else if(xmlNode.ChildNodes[nodeIndex].Name == "grass")
            {
                if (xmlNode.ChildNodes[nodeIndex].Attributes[0].Name == "name" ||
                    xmlNode.ChildNodes[nodeIndex].Attributes[0].Name == "id")
                {
                    grassController.setGrass(xmlNode.ChildNodes[nodeIndex].Attributes[0].Value);
                }
            }
            else if (xmlNode.ChildNodes[nodeIndex].Name == "gameObject" || xmlNode.ChildNodes[nodeIndex].Name == "go")
            {
                // Every attribute has a long and a short name. If the same value appears twice,
                // the later attribute overwrites the earlier one, and unknown attributes are
                // ignored.
                for (int attributeIndex = 0; attributeIndex < xmlNode.ChildNodes[nodeIndex].Attributes.Count; attributeIndex++)
                {
                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "name" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "id")
                    {
                        gameObjectName = xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value;
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "positionX" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "pX")
                    {
                        // Level files write a decimal point whatever the device's language.
                        // float.Parse throws on malformed text, which aborts the whole level load.
                        gameObjectPosition.x = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "positionY" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "pY")
                    {
                        gameObjectPosition.y = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "positionZ" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "pZ")
                    {
                        gameObjectPosition.z = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "rotationX" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "rX")
                    {
                        gameObjectRotation.x = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "rotationY" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "rY")
                    {
                        gameObjectRotation.y = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "rotationZ" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "rZ")
                    {
                        gameObjectRotation.z = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "scaleX" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "sX")
                    {
                        gameObjectScale.x = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "scaleY" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "sY")
                    {
                        gameObjectScale.y = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "scaleZ" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "sZ")
                    {
                        gameObjectScale.z = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "attachToBG" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "atTBG")
                    {
                        // bool.Parse accepts "true" or "false" in any letter case and throws on
                        // anything else, which stops the whole load.
                        attachToBG = bool.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "layer" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "lr")
                    {
                        // These integer fields use int.Parse and throw on malformed text, just as
                        // the float fields do.
                        layer = int.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "dustGroup" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "dGr")
                    {
                        dustGroup = int.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "dustCount" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "dCt")
                    {
                        dustCount = int.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "dustRand" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "dRnd")
                    {
                        dustRand = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "dustPathGroup" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "dPGr")
                    {
                        dustPathGroup = int.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "tweenV" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "tV")
                    {
                        // Despite its attribute name, this value is stored as the object's tween
                        // speed and is copied unchanged into every WorldObject built from this
                        // entry.
                        tweenSpeed = float.Parse(xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value, CultureInfo.InvariantCulture);
                    }

                    if (xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "tweenVec" ||
                        xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Name == "tVec")
                    {
                        string tweenText = xmlNode.ChildNodes[nodeIndex].Attributes[attributeIndex].Value;
                        // Two formats are accepted. Plain text is "x,y;x,y", for example
                        // "1.5,2;3,4", which gives (1.5,2,0) and (3,4,0). Text starting with an
                        // XML declaration is a serialized List of Vector3.
                        if (tweenText.StartsWith("<?xml") == false)
                        {
                            string[] tweenSplitNoXML = tweenText.Split(';');

                            foreach (string pointString in tweenSplitNoXML)
                            {
                                string[] pointSplit = pointString.Split(',');

                                // A trailing ';' or a pair without a comma makes an empty or
                                // missing part, and float.Parse or the index then throws.
                                tweenVector.Add(new Vector3(float.Parse(pointSplit[0], CultureInfo.InvariantCulture), float.Parse(pointSplit[1], CultureInfo.InvariantCulture), 0));
                            }
                        }
                        else
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(List<Vector3>));
                            StringReader sr = new StringReader(tweenText);
                            tweenVector = (List<Vector3>)serializer.Deserialize(sr);
                        }
                    }
                }
            }

            // Entries with no name, or placed exactly at (0,0,0), are skipped. Properties,
            // background and grass nodes also end up here with empty names, so they add nothing.
            if (gameObjectName != string.Empty && gameObjectPosition != Vector3.zero)
            {
                // Translation happens before the type checks, so an old obstacle name is handled
                // exactly like its new name.
                gameObjectName = _translationObstacle.ContainsKey(gameObjectName) ? _translationObstacle[gameObjectName] : gameObjectName;

                // IsMatch is unanchored: any name that contains GameConst.DUST followed by a digit
                // counts as dust, as well as the exact name.
                if (gameObjectName.Equals(GameConst.DUST) || Regex.IsMatch(gameObjectName, GameConst.DUST + @"\d{1}"))
                {
                    addDustElementToPool(gameObjectName, gameObjectPosition, gameObjectScale, gameObjectRotation, attachToBG, layer, tweenSpeed, tweenVector, dustGroup, dustCount, dustRand, dustPathGroup);
                }
                else if (gameObjectName.Equals(GameConst.PLAYER_NAME))
                {
                    // The player entry is not pooled; its path and speed are handed to the
                    // end-game manager, and a later player entry replaces an earlier one.
                    _playerEndGameManager.tweenVector = tweenVector;
                    _playerEndGameManager.tweenSpeed = tweenSpeed;
                }
                else if (gameObjectName.StartsWith(GameConst.TRUMPET))
                {
                    addTrumpetToList(gameObjectName, gameObjectPosition, gameObjectScale, gameObjectRotation, attachToBG, layer, tweenSpeed, tweenVector);
                }
                else
                {
                    addElementToPool(gameObjectName, gameObjectPosition, gameObjectScale, gameObjectRotation, attachToBG, layer, tweenSpeed, tweenVector);
                }
            }
        }

        // These run only after every node has been read, so all candidates for each group and
        // trumpet name are known before one is picked.
        addRandomDustPathsToPool();

        addRandomTrumpetsToPool();

        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// For "levelJ", trumpets are pooled only when the user flag says all parts are collected but
    /// the parts manager reports missing trumpets. Each trumpet name then gets one random
    /// placement, renamed to the next missing name, until the missing names run out. If the
    /// condition fails, no trumpet is pooled on that level. Every other level pools one random
    /// placement per trumpet name under its own name.
    /// </summary>
    private void addRandomTrumpetsToPool()
    {
        if (GameConst.levelName == "levelJ")
        {
            DataBank dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();

            if (dataBank.userModel.allTrumptusPartsCollected == true && dataBank.trumpetPartsManager.areAllTrumpetsCollected() == false)
            {
                List<string> missingTrumptusNames = dataBank.trumpetPartsManager.getMissingTrumptusNames();

                int idx = 0;

                foreach (string trumpetKey in trumpetDict.Keys)
                {
                    // Random.Range with int arguments excludes the maximum, so the index runs from
                    // 0 to Count-1.
                    WorldObject trumpetOb = trumpetDict[trumpetKey][UnityEngine.Random.Range(0, trumpetDict[trumpetKey].Count)];
                    trumpetOb.Name = missingTrumptusNames[idx++];
                    
                    _poolManager.addObjectToDictionary(trumpetOb);

                    if (idx == missingTrumptusNames.Count)
                    {
                        break;
                    }
                } 
            }
        }
        else
        {
            foreach (string trumpetKey in trumpetDict.Keys)
            {
                _poolManager.addObjectToDictionary(trumpetDict[trumpetKey][UnityEngine.Random.Range(0, trumpetDict[trumpetKey].Count)]);
            }
        }
    }

    /// <summary>
    /// Each dust path group pools only one randomly chosen path. Its dusts are spread along a
    /// spline through the path's points at fractions (count+1)/dustCount. With dustCount 4 that
    /// gives 0.25, 0.5, 0.75 and 1.0, so no dust sits on the first point; a dustCount of 0 places
    /// nothing.
    /// </summary>
    private void addRandomDustPathsToPool()
    {
        foreach (int key in dustsDict.Keys)
        {
            DustSpline dustSplineOb = dustsDict[key][UnityEngine.Random.Range(0, dustsDict[key].Count)];

            GoSpline goSpline = new GoSpline(dustSplineOb.tweenVector, false);
            goSpline.buildPath();

            for (int count = 0; count < dustSplineOb.dustCount; count++)
            {
                GameConst.dustInLevel ++;
                // The jitter is a random point inside a circle of radius dustRand, and here it
                // moves the dust on both x and y.
                Vector2 dustRandVec = UnityEngine.Random.insideUnitCircle * dustSplineOb.dustRand;
                WorldObject worldObject = new WorldObject();
                worldObject.Name = dustSplineOb.name;
                worldObject.Position = goSpline.getPointOnPath((float)(count + 1) / dustSplineOb.dustCount) + new Vector3(dustRandVec.x, dustRandVec.y, 0);
                worldObject.Scale = dustSplineOb.scale;
                worldObject.Rotation = dustSplineOb.rotation;
                worldObject.AttachToBG = dustSplineOb.attachToBG;
                worldObject.layer = dustSplineOb.layer;
                worldObject.TweenSpeed = dustSplineOb.tweenSpeed;
                worldObject.TweenVector = dustSplineOb.tweenVector;
                worldObject.dustGroup = dustSplineOb.dustGroup;
                // Only dustGroupCount is checked, so the two counters must always be created
                // together, or the increment of dustGroupCountAll would find no key.
                if (_poolManager.dustGroupCount.ContainsKey(worldObject.dustGroup) == false)
                {
                    _poolManager.dustGroupCount[worldObject.dustGroup] = 0;
                    _poolManager.dustGroupCountAll[worldObject.dustGroup] = 0;
                }

                _poolManager.dustGroupCount[worldObject.dustGroup]++;
                _poolManager.dustGroupCountAll[worldObject.dustGroup]++;

                _poolManager.addObjectToDictionary(worldObject);
            }
        }
    }

    /// <summary>
    /// There are three cases. With no path, one dust is placed at the given position. With a path
    /// and dustPathGroup 0, dustCount dusts are placed along it right away. With any other group,
    /// the path is kept as a candidate for addRandomDustPathsToPool. In both path cases the given
    /// position is not used; the dusts lie on the spline.
    /// </summary>
    private void addDustElementToPool(string name, Vector3 position, Vector3 scale, Vector3 rotation, bool attachToBG, int layer, float tweenSpeed, List<Vector3> tweenVector, int dustGroup, int dustCount, float dustRand, int dustPathGroup)
    {
        if (tweenVector.Count == 0)
        {
            GameConst.dustInLevel ++;
            WorldObject worldObject = new WorldObject();
            worldObject.Name = name;
            worldObject.Position = position;
            worldObject.Scale = scale;
            worldObject.Rotation = rotation;
            worldObject.AttachToBG = attachToBG;
            worldObject.layer = layer;
            worldObject.TweenSpeed = tweenSpeed;
            worldObject.TweenVector = tweenVector;
            worldObject.dustGroup = dustGroup;
            if (_poolManager.dustGroupCount.ContainsKey(worldObject.dustGroup) == false)
            {
                _poolManager.dustGroupCount[worldObject.dustGroup] = 0;
                _poolManager.dustGroupCountAll[worldObject.dustGroup] = 0;
            }

            _poolManager.dustGroupCount[worldObject.dustGroup]++;
            _poolManager.dustGroupCountAll[worldObject.dustGroup]++;

            _poolManager.addObjectToDictionary(worldObject);
        }
        else if(dustPathGroup == 0)
        {
            GoSpline goSpline = new GoSpline(tweenVector, false);
            goSpline.buildPath();

            for (int count = 0; count < dustCount; count++)
            {
                GameConst.dustInLevel ++;
                Vector2 dustRandVec = UnityEngine.Random.insideUnitCircle * dustRand;
                WorldObject worldObject = new WorldObject();
                worldObject.Name = name;
                // Unlike the random path groups, the jitter here moves the dust only on y and
                // keeps it on the path's x.
                worldObject.Position = goSpline.getPointOnPath((float)(count+1)/dustCount) + new Vector3(0, dustRandVec.y, 0);
                worldObject.Scale = scale;
                worldObject.Rotation = rotation;
                worldObject.AttachToBG = attachToBG;
                worldObject.layer = layer;
                worldObject.TweenSpeed = tweenSpeed;
                worldObject.TweenVector = tweenVector;
                worldObject.dustGroup = dustGroup;
                if (_poolManager.dustGroupCount.ContainsKey(worldObject.dustGroup) == false)
                {
                    _poolManager.dustGroupCount[worldObject.dustGroup] = 0;
                    _poolManager.dustGroupCountAll[worldObject.dustGroup] = 0;
                }

                _poolManager.dustGroupCount[worldObject.dustGroup]++;
                _poolManager.dustGroupCountAll[worldObject.dustGroup]++;

                _poolManager.addObjectToDictionary(worldObject);
            }
        }
        else
        {
            if(dustsDict.ContainsKey(dustPathGroup) == false )
            {
                dustsDict[dustPathGroup] = new List<DustSpline>();
            }

            DustSpline dustSpline = new DustSpline();
            dustSpline.name = name;
            dustSpline.position = position;
            dustSpline.scale = scale;
            dustSpline.rotation = rotation;
            dustSpline.attachToBG = attachToBG;
            dustSpline.layer = layer;
            dustSpline.tweenSpeed = tweenSpeed;
            dustSpline.tweenVector = tweenVector;
            dustSpline.dustGroup = dustGroup;
            dustSpline.dustCount = dustCount;
            dustSpline.dustRand = dustRand;
            dustSpline.dustPathGroup = dustPathGroup;
            dustsDict[dustPathGroup].Add(dustSpline);         
        }
    }

    /// <summary>
    /// Trumpets are not pooled here; each placement is kept as one candidate in the list for its
    /// exact name.
    /// </summary>
    private void addTrumpetToList(string name, Vector3 position, Vector3 scale, Vector3 rotation, bool attachToBG, int layer, float tweenSpeed, List<Vector3> tweenVector)
    {
        WorldObject worldObject = new WorldObject();
        worldObject.Name = name;
        worldObject.Position = name == "EndLevel" ? new Vector3(position.x, 0, 0) : position;
        worldObject.Scale = name == "EndLevel" ? new Vector3(1f, 1f, 1f) : scale;
        worldObject.Rotation = rotation;
        worldObject.AttachToBG = attachToBG;
        worldObject.layer = layer;
        worldObject.TweenSpeed = tweenSpeed;
        worldObject.TweenVector = tweenVector;

        if (trumpetDict.ContainsKey(worldObject.Name) == false)
        {
            trumpetDict[name] = new List<WorldObject>();
        }

        trumpetDict[name].Add(worldObject);
    }

    /// <summary>
    /// Regular objects go straight into the pool, one WorldObject per entry.
    /// </summary>
    private void addElementToPool(string name, Vector3 position, Vector3 scale, Vector3 rotation, bool attachToBG, int layer, float tweenSpeed, List<Vector3> tweenVector)
    {
        WorldObject worldObject = new WorldObject();
        worldObject.Name = name;
        // An EndLevel object keeps only its x from the file: y and z are set to 0 and its scale is
        // forced to 1, whatever the file says.
        worldObject.Position = name == "EndLevel" ? new Vector3(position.x, 0 , 0) : position;
        worldObject.Scale = name == "EndLevel" ? new Vector3(1f, 1f, 1f) : scale;
        worldObject.Rotation = rotation;
        worldObject.AttachToBG = attachToBG;
        worldObject.layer = layer;
        worldObject.TweenSpeed = tweenSpeed;
        worldObject.TweenVector = tweenVector;

        _poolManager.addObjectToDictionary(worldObject);
    }

    /// <summary>
    /// Names not listed here pass through unchanged, and each listed old name maps to exactly one
    /// new name.
    /// </summary>
    private void createTranslationDictionary()
    {
        _translationObstacle["obstacle_05"] = "FloatingIsland_01";
        _translationObstacle["obstacle_06"] = "FloatingIsland_02";
        _translationObstacle["obstacle_07"] = "BluePlant_01";
        _translationObstacle["obstacle_08"] = "GroupsOfTrees_01";
        _translationObstacle["obstacle_09"] = "GroupsOfTrees_02";
        _translationObstacle["obstacle_10"] = "VioletPlants_01";
        _translationObstacle["obstacle_11"] = "PalmTree_01";
        _translationObstacle["obstacle_12"] = "PurpleFlower_01";
        _translationObstacle["obstacle_13"] = "GreenTree_01";
        _translationObstacle["obstacle_14"] = "TreeWithMarkOn";
        _translationObstacle["obstacle_15"] = "ExtraTrees_01";
        _translationObstacle["obstacle_16"] = "GroupsOfTrees_03";
        _translationObstacle["obstacle_17"] = "GroupsOfTrees_04";
        _translationObstacle["obstacle_18"] = "PurpleFlowerTree_01";
        _translationObstacle["obstacle_19"] = "PinkTree_01";
        _translationObstacle["obstacle_20"] = "ElfMountain";
        _translationObstacle["obstacle_21"] = "PhuddleCave";
        _translationObstacle["obstacle_22"] = "GreenHills_01";
        _translationObstacle["obstacle_23"] = "Stone_01";
        _translationObstacle["obstacle_24"] = "Waterfall";
    }

    /// <summary>
    /// Where LoadLevelFromServer saves downloaded levels.
    /// </summary>
    private string GetAssetPath()
    {
        // The trailing slash lets loadLevel append the level name and ".xml" directly.
        return Application.persistentDataPath + "/";
    }
}
