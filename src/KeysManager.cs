/*
 * Builds a random key-and-door chain over three floors. Each stage picks two key spots on one
 * floor and locks the last door on the path to the first spot, so that door needs the key at the
 * second spot. Every other spot is hidden and key models are spawned under the two chosen ones.
 * Awake gathers the spots under each floor, and Start runs all three stages. The floor 0 stage
 * reworks a door that the floor 1 stage locked.
 */
using UnityEngine;
using System.Linq;

public class KeysManager : MonoBehaviour
{
    private static KeysManager _instance;
 
    public Transform floor2;
    public Transform floor1;
    public Transform floor0;
    public GameObject[] normalKeyPrefabs;
    public GameObject cardKeyPrefab;
    public AudioClip key_pickup;
 
    public KeyScript[] keys2;
    public KeyScript[] keys1;
    public KeyScript[] keys0;
 
    public static KeysManager Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<KeysManager>();
            }
 
            return _instance;
        }
    }
 
    void Awake()
    {
        keys2 = floor2.GetComponentsInChildren<KeyScript>();
        keys1 = floor1.GetComponentsInChildren<KeyScript>();
        keys0 = floor0.GetComponentsInChildren<KeyScript>();
    }
 
    void positionKeysAndLockDoors(int level)
    {
        // Ordering by a fresh random value shuffles the spots, so First returns a random floor 2
        // spot whose path from the operating room passes at least one door; First throws if no
        // spot qualifies.
        KeyScript cardKeyOwner = keys2.OrderBy(random => Random.Range(0.0f, 1.0f)).First(k => k.pathFromOperatingRoom.Length > 0);
        DoorScript beforeNormalKeyN1 = cardKeyOwner.pathFromOperatingRoom.Last();
 
        // This spot must reach the operating room without the door just chosen, so its key can be
        // fetched before that door is opened.
        KeyScript normalKeyN1Owner = keys2.OrderBy(random => Random.Range(0.0f, 1.0f)).First(k => k.pathFromOperatingRoom.Length > 0 && !k.pathFromOperatingRoom.Contains(beforeNormalKeyN1));
        beforeNormalKeyN1.locked = true;
        beforeNormalKeyN1.opensMe = normalKeyN1Owner;
 
        // Only the two chosen spots stay active.
        foreach(KeyScript key in keys2) key.gameObject.SetActive(key == normalKeyN1Owner || key == cardKeyOwner);
        Instantiate(normalKeyPrefabs.OrderBy(random => Random.Range(0.0f, 1.0f)).First(), normalKeyN1Owner.transform, false);
        Instantiate(cardKeyPrefab, cardKeyOwner.transform, false);
 
        if(level == 1) {
            return;
        }
 
        KeyScript normalKeyN2Owner = keys1.OrderBy(random => Random.Range(0.0f, 1.0f)).First(k => k.pathFromOperatingRoom.Length > 0);
        DoorScript beforeNormalKeyN2 = normalKeyN2Owner.pathFromOperatingRoom.Last();
 
        // Unlike the floor 2 pick, any floor 1 spot whose path avoids that door qualifies here,
        // including one with an empty path.
        KeyScript normalKeyN3Owner = keys1.OrderBy(random => Random.Range(0.0f, 1.0f)).First(k => !k.pathFromOperatingRoom.Contains(beforeNormalKeyN2));
        beforeNormalKeyN2.locked = true;
        beforeNormalKeyN2.opensMe = normalKeyN3Owner;
 
        // Locked forever after floor 1; the floor 0 stage turns it into a normal lock that the
        // floor 0 card key spot opens.
        DoorScript doorToCardKeyN2 = DoorsManager.Instance.doors0.First(d => d.gameDoor);
        doorToCardKeyN2.lockedForever = true;
 
        foreach(KeyScript key in keys1) key.gameObject.SetActive(key == normalKeyN3Owner || key == normalKeyN2Owner);
        Instantiate(normalKeyPrefabs.OrderBy(random => Random.Range(0.0f, 1.0f)).First(), normalKeyN3Owner.transform, false);
        Instantiate(cardKeyPrefab, normalKeyN2Owner.transform, false);
 
        if(level == 2) {
            return;
        }
 
        // The floor 0 card key goes to the spot with the longest path rather than a random one.
        KeyScript cardKeyN4Owner = keys0.OrderByDescending(k => k.pathFromOperatingRoom.Length).First();
        DoorScript beforeCardKeyN4 = cardKeyN4Owner.pathFromOperatingRoom.Last();
 
        KeyScript normalKeyN5Owner = keys0.OrderBy(random => Random.Range(0.0f, 1.0f)).First(k => !k.pathFromOperatingRoom.Contains(beforeCardKeyN4));
        beforeCardKeyN4.locked = true;
        beforeCardKeyN4.opensMe = normalKeyN5Owner;
 
        doorToCardKeyN2.lockedForever = false;
        doorToCardKeyN2.locked = true;
        doorToCardKeyN2.opensMe = cardKeyN4Owner;
 
        foreach(KeyScript key in keys0) key.gameObject.SetActive(key == normalKeyN5Owner || key == cardKeyN4Owner);
        Instantiate(normalKeyPrefabs.OrderBy(random => Random.Range(0.0f, 1.0f)).First(), normalKeyN5Owner.transform, false);
        Instantiate(cardKeyPrefab, cardKeyN4Owner.transform, false);
    }
 
    void Start()
    {
        positionKeysAndLockDoors(3);
    }
 
    void Update()
    {
 
    }
}
