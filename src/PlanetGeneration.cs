/*
 * Fills the space around a point with pooled planets, meteors and collectibles, and keeps nine
 * background props tiled on a 3×3 grid around the player. Each spawn goes through
 * SetElementPosition, which looks for a random spot clear of the given physics layer. Planets then
 * get a skin, materials and colors, and may get a ring of fuel and currency pickups. Awake creates
 * the pools and lays out the props, so generation calls need Awake to have run.
 * CheckBackgroundElementGeneration moves only the props that have left the player's neighbourhood.
 */
using System.Collections.Generic;
using UnityEngine;
using EZObjectPools;

public class PlanetGeneration : MonoBehaviour
{
    [SerializeField] protected GameObject PlanetPrefab;
    [SerializeField] protected GameObject CollectiblePrefab;
    [SerializeField] protected GameObject FuelPrefab;
    [SerializeField] protected GameObject CurrencyPrefab;
    [SerializeField] protected GameObject MeteorPrefab;
    [SerializeField] protected Sprite[] PropSkins;
    [SerializeField] protected GameObject PropsPrefab;
    [SerializeField] protected Material PlanetGlowMaterial;

    public PlanetScriptableObjectClass[] AllPlanetScriptableObjectClasses;

    protected EZObjectPool PlanetPool;
    protected EZObjectPool CollectiblePool;
    protected EZObjectPool PropsPool;
    protected EZObjectPool FuelPool;
    protected EZObjectPool CurrencyPool;
    protected EZObjectPool MeteorPool;

    /// <summary>
    /// Fallback returned by SetElementPosition when no free spot is found.
    /// </summary>
    protected Vector3 SendAwayVector = new Vector3(0f, -100f, 0f);

    [Header("Planet Generation")]
    [SerializeField] protected float planetSizeMin;
    public float PlanetSizeMin { get { return planetSizeMin; } }
    [SerializeField] protected float planetSizeMax;
    public float PlanetSizeMax { get { return planetSizeMax; } }
    [SerializeField] protected float planetDetectionZone;
    public float PlanetDetectionZone { get { return planetDetectionZone; } }
    [SerializeField] protected float generationZone;
    public float GenerationZone { get { return generationZone; } }
    [SerializeField] protected int numberOfPLanetPerGeneration;
    public int NumberOfPLanetPerGeneration { get { return numberOfPLanetPerGeneration; } }
    [SerializeField] protected int numberOfCollectiblePerGeneration;
    public int NumberOfCollectiblePerGeneration { get { return numberOfCollectiblePerGeneration; } }
    [SerializeField] protected int planetNumberBeforeGeneration;
    public int PlanetNumberBeforeGeneration { get { return planetNumberBeforeGeneration; } }
    [SerializeField] protected int collectibleNumberBeforeGeneration;
    public int CollectibleNumberBeforeGeneration { get { return collectibleNumberBeforeGeneration; } }
    [SerializeField] protected int meteorNumberBeforeGeneration;
    public int MeteorNumberBeforeGeneration { get { return meteorNumberBeforeGeneration; } }
    [SerializeField] protected int numberOfMeteorPerGeneration;
    public int NumberOfMeteorPerGeneration { get { return numberOfMeteorPerGeneration; } }


    [Header("Background Element Generation")]
    public PropPosition[] PositionToCheck;
    public Prop[] Props;
    public float GridSize;
    /// <summary>
    /// Compared with a 0 to 1 draw in CheckForBackgroundSkin: a prop is hidden when the draw is at
    /// or below this value.
    /// </summary>
    public float ChanceToHaveNoBackgroundElement;
    
    public Vector3 PropOffset;
    /// <summary>
    /// These three are relative weights, not probabilities: GenerateAroundPlanet draws between zero
    /// and their sum.
    /// </summary>
    public float ChanceToGenerateOnlyFuel;
    public float ChanceToGenerateOnlyCurrency;
    public float ChanceToGenerateMix;
    /// <summary>
    /// Probability from 0 to 1 that a newly generated planet gets any pickups at all.
    /// </summary>
    public float ChanceToGenerateBonusAroundPlanet;
    public int minCurrency;
    public int maxCurrency;
    public int minFuel;
    public int maxFuel;
    
    private void Awake()
    {
        PlanetPool = EZObjectPool.CreateObjectPool(PlanetPrefab, "Planets", 50, false, true, false);
        CollectiblePool = EZObjectPool.CreateObjectPool(CollectiblePrefab, "Collectibles", 50, false, true, false);
        // Nine props, one per cell of the 3×3 grid built in initProp.
        PropsPool = EZObjectPool.CreateObjectPool(PropsPrefab, "Prop", 9, false, true, false);
        FuelPool = EZObjectPool.CreateObjectPool(FuelPrefab, "Fuel", 50, false, true, false);
        CurrencyPool = EZObjectPool.CreateObjectPool(CurrencyPrefab, "Currency", 50, false, true, false);
        MeteorPool = EZObjectPool.CreateObjectPool(MeteorPrefab, "Meteors", 15, false, true, false);
        // initProp needs PropsPool, so it runs after the pools are created.
        initProp();
    }
    public void Init()
    {
        
    }
    private void initProp()
    {        
        List<PropPosition> _PositionList = new List<PropPosition>();
        // Builds the nine cell offsets of a 3×3 grid around the origin, each from -1 to 1 on both
        // axes; index order only decides which slot a prop fills first.
        for (int i = 0; i < 9; i++)
        {
            PropPosition propPosition = new PropPosition
            {
                PropOccupyingPosition = null
            };

            switch (i)
            {
                case 8:
                    propPosition.Coordinate = Vector2.right + Vector2.down;
                    break;
                case 7:
                    propPosition.Coordinate = Vector2.left + Vector2.up;
                    break;
                case 6:
                    propPosition.Coordinate = Vector2.one;
                    break;
                case 5:
                    propPosition.Coordinate = Vector2.zero;
                    break;
                case 4:
                    propPosition.Coordinate = Vector2.left;
                    break;
                case 3:
                    propPosition.Coordinate = Vector2.right;
                    break;
                case 2:
                    propPosition.Coordinate = Vector2.up;
                    break;
                case 1:
                    propPosition.Coordinate = Vector2.down;
                    break;
                case 0:
                    propPosition.Coordinate = Vector2.left + Vector2.down;
                    break;
                default:
                    print("Wrong coordinate.");
                    break;
            }

            _PositionList.Add(propPosition);
        }

        PositionToCheck = _PositionList.ToArray();
        List<Prop> _PropsList = new List<Prop>();
        for (int i = 0; i < PositionToCheck.Length; i++)
        {
            // Each prop starts in its cell scaled by GridSize and shifted by PropOffset, with
            // ActualPosition equal to its slot index.
            if (PropsPool.TryGetNextObject(PositionToCheck[i].Coordinate * GridSize, CollectiblePrefab.transform.rotation, out GameObject _goProp))
            {
                Prop prop = new Prop
                {
                    ActualPosition = i,
                    PropRenderer = _goProp.GetComponent<SpriteRenderer>()
                };
                prop.PropRenderer.transform.position += PropOffset;
                _PropsList.Add(prop);
                CheckForBackgroundSkin(prop.PropRenderer);
            }
        }
        Props = _PropsList.ToArray();
    }

    public void ReturnAllPlanetToPool()
    {
        // Deactivates every pooled planet, not only the active ones, whenever at least one is
        // active.
        if (PlanetPool.ActiveObjectCount() > 0)
        {
            foreach (GameObject planet in PlanetPool.ObjectList)
            {
                planet.SetActive(false);
            }
        }
    }
    public void ReturnAllCollectibleToPool()
    {
        if (CollectiblePool.ActiveObjectCount() > 0)
        {
            foreach (GameObject collectible in CollectiblePool.ObjectList)
            {
                collectible.SetActive(false);                
            }
        }
    }
    public void ReturnAllFuelToPool()
    {
        if (FuelPool.ActiveObjectCount() > 0)
        {
            foreach (GameObject fuel in FuelPool.ObjectList)
            {
                fuel.SetActive(false);
            }
        }
    }
    public void ReturnAllCurrencyToPool()
    {
        if (CurrencyPool.ActiveObjectCount() > 0)
        {
            foreach (GameObject currency in CurrencyPool.ObjectList)
            {
                currency.SetActive(false);
            }
        }
    }
    public void ReturnAllMeteorToPool()
    {
        if (MeteorPool.ActiveObjectCount() > 0)
        {
            foreach (GameObject meteor in MeteorPool.ObjectList)
            {
                meteor.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Places one planet exactly at Position, with no clearance check, and returns its
    /// PlanetManager, or null if the pool is empty.
    /// </summary>
    public PlanetManager GenerateAPlanet(Vector3 Position)
    {
        GameObject _planet;
        PlanetManager _planetManager = null;

        if (PlanetPool.TryGetNextObject(Position, PlanetPrefab.transform.rotation, out _planet))
        {
            _planetManager = _planet.GetComponent<PlanetManager>();
            _planetManager.SetPlanetSize(0.5f);
            // A planet at the world origin gets size 0.75 instead of 0.5.
            if (Position == Vector3.zero)
            {
                _planetManager.SetPlanetSize(0.75f);
            }            
            SetPlanetVariables(_planetManager);
            SetColor(_planetManager);
            return _planetManager;
        }
        return null;
    }
    /// <summary>
    /// Spawns up to number planets within Zone of originPosition, each with a random size between
    /// planetSizeMin and planetSizeMax and possibly a ring of pickups.
    /// </summary>
    public void GeneratePlanetsAtPosition(float Zone, int number, Vector3 originPosition)
    {
        for (int i = 0; i < number; i++)
        {
            GameObject _planet;
            float size = Random.Range(planetSizeMin, planetSizeMax);
            PlanetManager _planetManager = null;
            Vector3 planetPosition = SetElementPosition(Zone, originPosition, ApplicationManager.instance.GameElementsLayer);
        // A position at or below the death zone, or an empty pool, stops the loop, so the
        // remaining planets of this call are not attempted.
        if(planetPosition.y > ApplicationManager.instance.DeathZoneScript.transform.position.y)
        {
            if (PlanetPool.TryGetNextObject(planetPosition, PlanetPrefab.transform.rotation, out _planet))
            {
                _planetManager = _planet.GetComponent<PlanetManager>();
                _planetManager.SetPlanetSize(Random.Range(planetSizeMin, planetSizeMax));
                _planetManager.SetPlanetSize(size);                
                SetPlanetVariables(_planetManager);
                SetColor(_planetManager);
                GenerateAroundPlanet(_planetManager);
            }
            else
            {
                break;
            }
        }
        else
        {
            break;
        }
        }
    }

    //Meteor
    public void GenerateMeteorAtPosition(float Zone, int number, Vector3 originPosition)
    {
        // Spawns meteors at clear spots with a random spin and stops at the first pool miss.
        for (int i = 0; i < number; i++)
        {
            GameObject _go;
            if (MeteorPool.TryGetNextObject(SetElementPosition(Zone, originPosition, ApplicationManager.instance.GameElementsLayer), MeteorPrefab.transform.rotation, out _go))
            {
                _go.transform.Rotate(0f, 0f, Random.Range(0f, 360f));
            }
            else
            {
                return;
            }
        }
    }

    private void GenerateAroundPlanet(PlanetManager PlanetScript)
    {        
        // One roll per planet decides whether any pickups appear.
        if (Random.Range(0f, 1f) < ChanceToGenerateBonusAroundPlanet)
        {            
            int numberOfFuel = 0;
            int numberCurrency = 0; 

            int totalNumber;
            // Weighted choice: with currency 0.3, fuel 0.5 and mix 0.2, a draw of 0.6 lands in the
            // fuel band (0.3 to 0.8). Comparisons are strict, so a draw exactly on a band edge
            // matches no branch and no pickups spawn.
            float whichOne = Random.Range(0f, ChanceToGenerateOnlyCurrency + ChanceToGenerateOnlyFuel + ChanceToGenerateMix);
            if (whichOne > 0 && whichOne < ChanceToGenerateOnlyCurrency)
            {                
                // Integer Random.Range excludes the upper bound, so counts run from min to max
                // minus one.
                numberCurrency = Random.Range(minCurrency, maxCurrency);
            }

            if (whichOne > ChanceToGenerateOnlyCurrency && whichOne < ChanceToGenerateOnlyFuel + ChanceToGenerateOnlyCurrency)
            {                
                numberOfFuel = Random.Range(minFuel, maxFuel);
            }

            if (whichOne > ChanceToGenerateOnlyFuel + ChanceToGenerateOnlyCurrency && whichOne < ChanceToGenerateMix + ChanceToGenerateOnlyFuel + ChanceToGenerateOnlyCurrency)
            {
                // The mix case halves both upper bounds with integer division; for example,
                // maxCurrency 7 gives 3.
                numberCurrency = Random.Range(minCurrency, maxCurrency / 2);
                numberOfFuel = Random.Range(minFuel, maxFuel / 2);
            }

            totalNumber = numberCurrency + numberOfFuel;
            for(int i = 0; i < totalNumber; i++)
            {
                GameObject _go = null;

                // Even slots prefer currency and odd slots prefer fuel, so the two kinds alternate
                // until one runs out.
                if (i % 2 == 0)
                {
                    if (numberCurrency > 0)
                    {
                        _go = SpawnObject(CurrencyPool);
                        numberCurrency--;
                    }
                    else if(numberOfFuel > 0)
                    {
                        _go = SpawnObject(FuelPool);
                        numberOfFuel--;
                    }
                }
                else
                {
                    if (numberOfFuel > 0)
                    {
                        _go = SpawnObject(FuelPool);
                        numberOfFuel--;
                    }
                    else if (numberCurrency > 0)
                    {
                        _go = SpawnObject(CurrencyPool);
                        numberCurrency--;
                    }
                }
                // A pool miss leaves this slot of the ring empty.
                if (_go == null)
                {
                    continue;
                }

                _go.transform.position = PlanetScript.transform.position;
                // Pickups are spaced evenly around the planet: with four of them the angles are 0,
                // 90, 180 and 270 degrees. Each is then pushed out along its right axis by 1.5
                // times the planet size.
                _go.transform.Rotate(0f, 0f, 360f / totalNumber * i);
                _go.transform.position += _go.transform.right * (PlanetScript.Size*1.5f);
            }
        }
    }

    /// <summary>
    /// Returns null when the pool has no free object; callers must check.
    /// </summary>
    private GameObject SpawnObject(EZObjectPool OriginPool)
    {
        OriginPool.TryGetNextObject(Vector3.zero, Quaternion.identity, out GameObject _obj);
        return _obj;
    }

    private void SetPlanetVariables(PlanetManager PlanetScript)
    {
            // Runs only the first time a pooled planet is used; a reused planet keeps its skin,
            // mesh and materials, while SetColor repicks its colors each time.
            if(PlanetScript.PlanetMaterial == null)
        {
            int i = Random.Range(0, AllPlanetScriptableObjectClasses.Length);
            PlanetScript.PlanetSkinID = i;
            // Material copies keep color changes from reaching the shared assets and other
            // planets.
            Material _newPlanetMaterial = Instantiate(AllPlanetScriptableObjectClasses[i].MaterialPlanet);
            Material _newPlanetGlowMaterial = Instantiate(PlanetGlowMaterial);           
            // Child 0 holds the planet mesh and child 1 the glow.
            PlanetScript.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = _newPlanetMaterial;
            PlanetScript.transform.GetChild(0).gameObject.GetComponent<MeshFilter>().mesh = AllPlanetScriptableObjectClasses[i].MeshPlanet;
            PlanetScript.transform.GetChild(1).gameObject.GetComponent<Renderer>().material = _newPlanetGlowMaterial;
            PlanetScript.PlanetMaterial = _newPlanetMaterial;
            PlanetScript.GlowMaterial = _newPlanetGlowMaterial;
        }
    }
    public void SetColor(PlanetManager PlanetScript)
    {
        // Picks one of four color sets, so each color array in the chosen skin needs at least four
        // entries. The same index keeps the base, glow, detail and specular colors matched.
        int _index = Random.Range(0, 4);
        PlanetScript.PlanetMaterial.color = AllPlanetScriptableObjectClasses[PlanetScript.PlanetSkinID].BaseColor2[_index];
        PlanetScript.GlowMaterial.SetColor("_TintColor", AllPlanetScriptableObjectClasses[PlanetScript.PlanetSkinID].BaseColor2[_index]);
        PlanetScript.PlanetMaterial.SetColor("_DetailColor", AllPlanetScriptableObjectClasses[PlanetScript.PlanetSkinID].DetailColor2[_index]);
        PlanetScript.PlanetMaterial.SetColor("_SpecColor", AllPlanetScriptableObjectClasses[PlanetScript.PlanetSkinID].SpecColor2[_index]);
    }

    /// <summary>
    /// Works like the meteor version but uses the collectible pool.
    /// </summary>
    public void GenerateCollectibleAtPosition(float Zone, int number, Vector3 originPosition)
    {
        for (int i = 0; i < number; i++)
        {
            GameObject _go;
            if (CollectiblePool.TryGetNextObject(SetElementPosition(Zone, originPosition, ApplicationManager.instance.GameElementsLayer), CollectiblePrefab.transform.rotation, out _go))
            {
                _go.transform.Rotate(0f, 0f, Random.Range(0f,360f));
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Tries random points in a square of half-width Zone around originPosition until one has no
    /// collider of LayerToCheck within planetDetectionZone. After eleven failed tries it returns
    /// SendAwayVector.
    /// </summary>
    Vector3 SetElementPosition(float Zone, Vector3 originPosition, LayerMask LayerToCheck)
    {
        bool searching = true;
        Vector3 _possiblePosition = Vector3.zero;
        int index = 0;
        while (searching)
        {
            Vector3 _position = originPosition + new Vector3(Random.Range(-Zone, Zone), Random.Range(-Zone, Zone));

            if (!Physics2D.OverlapCircle(_position, planetDetectionZone, LayerToCheck))
            {
                _possiblePosition = _position;
                searching = false;
            }
            index++;
            if (searching && index > 10)
            {
                return SendAwayVector;
            }
        }
        return _possiblePosition;
    }

    public void CheckBackgroundElementGeneration(Vector2 position)
    {      
        // Cells use Mathf.Ceil: with GridSize 10, position (25, -3) gives cell (3, 0).
        Vector2 _playerCell = new Vector2(Mathf.Ceil(position.x / GridSize), Mathf.Ceil(position.y / GridSize));

        //Reset Prop and PropPosition
        for (int k = 0; k < Props.Length; k++)
        {
            // Clears every assignment so the matching below starts fresh.
            Props[k].ActualPosition = -1;
        }
        for (int i = 0; i < PositionToCheck.Length; i++)
        {
            PositionToCheck[i].PropOccupyingPosition = null;
        }

        // The first pass keeps props that already sit in one of the nine cells around the player,
        // each cell taking at most one prop.
        for (int i = 0; i < PositionToCheck.Length; i++)
        {
            for (int j = 0; j < Props.Length; j++)
            {
                if (Props[j].ActualPosition != -1) { continue; }

                Vector2 _posProp = new Vector2(Mathf.Ceil(Props[j].PropRenderer.transform.position.x / GridSize), Mathf.Ceil(Props[j].PropRenderer.transform.position.y / GridSize));
                if (PositionToCheck[i].Coordinate + _playerCell == _posProp)
                {
                    Props[j].ActualPosition = i;
                    PositionToCheck[i].PropOccupyingPosition = Props[j];
                    break;
                }
            }
        }
        // The second pass moves each leftover prop into an empty cell and gives it a new random
        // skin, so only props left behind are moved.
        for (int i = 0; i < PositionToCheck.Length; i++)
        {
            if (PositionToCheck[i].PropOccupyingPosition != null) { continue; }
            for (int k = 0; k < Props.Length; k++)
            {                
                if (Props[k].ActualPosition != -1) { continue; }
                Props[k].ActualPosition = i;
                PositionToCheck[i].PropOccupyingPosition = Props[k];
                CheckForBackgroundSkin(Props[k].PropRenderer);
                Props[k].PropRenderer.transform.position = PositionToCheck[i].Coordinate * GridSize + _playerCell * GridSize;
                Props[k].PropRenderer.transform.position += PropOffset;
                break;
            }
        }        
    }

    void CheckForBackgroundSkin(SpriteRenderer Target)
    {        
        // Float Random.Range includes both ends.
        if (Random.Range(0f,1f) > ChanceToHaveNoBackgroundElement)
        {
            Target.sprite = PropSkins[Random.Range(0, PropSkins.Length)];
            Target.enabled = true;
            Target.transform.rotation = Quaternion.Euler(Vector3.forward * Random.Range(0f, 360f));
        }
        else
        {
            Target.enabled = false;
        }
    }
}
/// <summary>
/// A background sprite and the PositionToCheck index it fills, or -1 when unassigned.
/// </summary>
public class Prop
{
    public SpriteRenderer PropRenderer;
    public int ActualPosition = -1;
}
/// <summary>
/// One cell offset of the 3×3 grid and the prop placed there, if any.
/// </summary>
public class PropPosition
{
    public Vector2 Coordinate;
    public Prop PropOccupyingPosition;
}
