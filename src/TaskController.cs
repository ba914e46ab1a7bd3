/*
 * Counts what the player hits or collects during a mission and decides when the mission goal is
 * met. Each item type has a counter whose property setter raises ItemIncremented, and
 * IncrementItem maps an ItemType to the matching counter. Awake reads PlayerData.missionLevel,
 * sets up that mission's trigger zone and text through SetMission, and subscribes one handler that
 * shows the tracked count in progressText and raises MissionCompleted once the target is reached.
 * A mission with a nonzero radius places a sphere trigger the player must enter, and an arrow
 * points to it until then. CompleteMission unlocks the next level and shows the win screen.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SphereCollider))]
public class TaskController : MonoBehaviour
{
	private int currentPee;

	private int currentFuelAutomat;

	private int currentHealthPack;

	private int currentBazookaFire;

	private int currentDog;

	private int currentMan;

	private int currentBench;

	private int currentFence;

	private int currentPole;

	private int currentBox;

	private int currentBarrel;

	private int currentCoins;

	private int currentBottles;

	private int currentCatKik;

	private int currentMushroom;

	private int currentLamp;

	private int currentGeek;

	private int currentBazookaKill;

	private int currentHippy;

	private int currentNadgrob;

	private int currentZombi;

	private int currentBin;

	private int currentEmo;

	private int currentRoker;

	private int currentHudrant;

	private int currentOld;

	private int currentMankik;

	private int currentKlumba;

	private int currentZontik;

	private int currentWorker;

	private int currentPozarn;

	private int currentKingkong;

	private int currentBicers;

	private int currentGodzila;

	private int currentSvetofor;

	public int progress;

	public Text progressText;

	public WinScreen win_screen;

	public GameObject lose_screen;

	public TextManager textManager;

	public Transform arrow;

	public bool correct_zone;

	/// <summary>
	/// positions, radiuses, rewards and descriptions are indexed directly by mission id, so each
	/// needs an entry at every id used; mission 30 needs arrays of at least 31 entries.
	/// </summary>
	public Transform[] positions;

	/// <summary>
	/// A radius of 0 means the mission has no zone: the collider and arrow are turned off and
	/// correct_zone starts true.
	/// </summary>
	public float[] radiuses;

	public int[] rewards;

	public string[] special_names;

	public string[] descriptions;

	/// <summary>
	/// Mission id stored by SetMission; it selects the radius for the arrow loop and gizmo and the
	/// reward in CompleteMission.
	/// </summary>
	private int ID;

	/// <summary>
	/// Raised by the Awake handler once the target count is met, and again by CompleteMission.
	/// </summary>
	public Action MissionCompleted;

	/// <summary>
	/// Carries the ItemType whose counter was just written; the mission handler from Awake is
	/// subscribed here.
	/// </summary>
	public Action<ItemType> ItemIncremented;

	/// <summary>
	/// Scratch vector for editing the arrow's Euler angles, because Transform.eulerAngles returns a
	/// copy that must be written back whole.
	/// </summary>
	private Vector3 tmpVect3;

	/// <summary>
	/// Every Current* setter stores the value and then raises ItemIncremented with its own
	/// ItemType. Any write notifies listeners, not only an increment: setting CurrentCoins to 0
	/// still raises Coin.
	/// </summary>
	public int CurrentPee
	{
		get
		{
			return currentPee;
		}
		set
		{
			currentPee = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Peeing);
			}
		}
	}

	public int CurrentFuelAutomat
	{
		get
		{
			return currentFuelAutomat;
		}
		set
		{
			currentFuelAutomat = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.FuelAutomat);
			}
		}
	}

	public int CurrentHealthPack
	{
		get
		{
			return currentHealthPack;
		}
		set
		{
			currentHealthPack = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.HealthPack);
			}
		}
	}

	public int CurrentBazookaFire
	{
		get
		{
			return currentBazookaFire;
		}
		set
		{
			currentBazookaFire = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.BazookaFire);
			}
		}
	}

	public int CurrentDog
	{
		get
		{
			return currentDog;
		}
		set
		{
			currentDog = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Dog);
			}
		}
	}

	public int CurrentMan
	{
		get
		{
			return currentMan;
		}
		set
		{
			currentMan = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Man);
			}
		}
	}

	public int CurrentBench
	{
		get
		{
			return currentBench;
		}
		set
		{
			currentBench = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Bench);
			}
		}
	}

	public int CurrentFence
	{
		get
		{
			return currentFence;
		}
		set
		{
			currentFence = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Fence);
			}
		}
	}

	public int CurrentPole
	{
		get
		{
			return currentPole;
		}
		set
		{
			currentPole = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Pole);
			}
		}
	}

	public int CurrentBox
	{
		get
		{
			return currentBox;
		}
		set
		{
			currentBox = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Box);
			}
		}
	}

	public int CurrentBarrel
	{
		get
		{
			return currentBarrel;
		}
		set
		{
			currentBarrel = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Barrel);
			}
		}
	}

	public int CurrentCoins
	{
		get
		{
			return currentCoins;
		}
		set
		{
			currentCoins = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Coin);
			}
		}
	}

	public int CurrentBottles
	{
		get
		{
			return currentBottles;
		}
		set
		{
			currentBottles = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Bottle);
			}
		}
	}

	public int CurrentCatKik
	{
		get
		{
			return currentCatKik;
		}
		set
		{
			currentCatKik = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Cat);
			}
		}
	}

	public int CurrentMushroom
	{
		get
		{
			return currentMushroom;
		}
		set
		{
			currentMushroom = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Mushroom);
			}
		}
	}

	public int CurrentLamp
	{
		get
		{
			return currentLamp;
		}
		set
		{
			currentLamp = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Lamp);
			}
		}
	}

	public int CurrentGeek
	{
		get
		{
			return currentGeek;
		}
		set
		{
			currentGeek = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Geek);
			}
		}
	}

	public int CurrentBazookaKill
	{
		get
		{
			return currentBazookaKill;
		}
		set
		{
			currentBazookaKill = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.BazookaKill);
			}
		}
	}

	public int CurrentHippy
	{
		get
		{
			return currentHippy;
		}
		set
		{
			currentHippy = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Hippy);
			}
		}
	}

	public int CurrentNadgrob
	{
		get
		{
			return currentNadgrob;
		}
		set
		{
			currentNadgrob = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Nadgrob);
			}
		}
	}

	public int CurrentZombi
	{
		get
		{
			return currentZombi;
		}
		set
		{
			currentZombi = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Zombi);
			}
		}
	}

	public int CurrentBin
	{
		get
		{
			return currentBin;
		}
		set
		{
			currentBin = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Bin);
			}
		}
	}

	public int CurrentEmo
	{
		get
		{
			return currentEmo;
		}
		set
		{
			currentEmo = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Emo);
			}
		}
	}

	public int CurrentRoker
	{
		get
		{
			return currentRoker;
		}
		set
		{
			currentRoker = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Roker);
			}
		}
	}

	public int CurrentHudrant
	{
		get
		{
			return currentHudrant;
		}
		set
		{
			currentHudrant = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Hudrant);
			}
		}
	}

	public int CurrentOld
	{
		get
		{
			return currentOld;
		}
		set
		{
			currentOld = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Old);
			}
		}
	}

	public int CurrentMankik
	{
		get
		{
			return currentMankik;
		}
		set
		{
			currentMankik = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Mankik);
			}
		}
	}

	public int CurrentKlumba
	{
		get
		{
			return currentKlumba;
		}
		set
		{
			currentKlumba = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Klumba);
			}
		}
	}

	public int CurrentZontik
	{
		get
		{
			return currentZontik;
		}
		set
		{
			currentZontik = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Zontik);
			}
		}
	}

	public int CurrentWorker
	{
		get
		{
			return currentWorker;
		}
		set
		{
			currentWorker = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Worker);
			}
		}
	}

	public int CurrentPozarn
	{
		get
		{
			return currentPozarn;
		}
		set
		{
			currentPozarn = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Pozarn);
			}
		}
	}

	public int CurrentKingkong
	{
		get
		{
			return currentKingkong;
		}
		set
		{
			currentKingkong = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Kingkong);
			}
		}
	}

	public int CurrentBicers
	{
		get
		{
			return currentBicers;
		}
		set
		{
			currentBicers = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Bicers);
			}
		}
	}

	public int CurrentGodzila
	{
		get
		{
			return currentGodzila;
		}
		set
		{
			currentGodzila = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Godzila);
			}
		}
	}

	public int CurrentSvetofor
	{
		get
		{
			return currentSvetofor;
		}
		set
		{
			currentSvetofor = value;
			if (ItemIncremented != null)
			{
				ItemIncremented(ItemType.Svetofor);
			}
		}
	}

	private void Awake()
	{
		// SetMission runs first so that ID, the zone and the collider are set before the arrow
		// coroutine reads radiuses[ID].
		SetMission(PlayerData.missionLevel);
		if (positions != null && radiuses != null)
		{
			StartCoroutine(CrUpdateArrow());
		}
		// Only one handler is subscribed, chosen by mission level; levels outside 1–30 get none,
		// so progressText never changes. The handler runs on every item event, not just the
		// tracked type. Once the count is at or above the target, it raises MissionCompleted again
		// on each later event.
		switch (PlayerData.missionLevel)
		{
		case 1:
			// Coin missions are levels 1, 6, 16 and 26, with targets 15, 20, 10 and 30. For
			// example, on level 1 the 15th coin shows 15 and fires MissionCompleted.
			ItemIncremented += delegate
			{
				progressText.text = CurrentCoins.ToString();
				if (CurrentCoins >= 15 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 2:
			ItemIncremented += delegate
			{
				progressText.text = CurrentCatKik.ToString();
				if (CurrentCatKik >= 3 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 3:
			// Levels 3, 13 and 24 all count mushrooms, with targets 1, 2 and 3.
			ItemIncremented += delegate
			{
				progressText.text = CurrentMushroom.ToString();
				if (CurrentMushroom >= 1 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 4:
			ItemIncremented += delegate
			{
				// Reads the backing field directly, which holds the same value as CurrentLamp.
				progressText.text = currentLamp.ToString();
				if (currentLamp >= 5 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 5:
			ItemIncremented += delegate
			{
				progressText.text = CurrentGeek.ToString();
				if (CurrentGeek >= 3 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 6:
			ItemIncremented += delegate
			{
				progressText.text = CurrentCoins.ToString();
				if (CurrentCoins >= 20 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 7:
			// Level 7 completes after nine BazookaKill events, and level 17 after ten BazookaFire
			// events.
			ItemIncremented += delegate
			{
				progressText.text = CurrentBazookaKill.ToString();
				if (CurrentBazookaKill >= 9 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 8:
			ItemIncremented += delegate
			{
				progressText.text = CurrentHippy.ToString();
				if (CurrentHippy >= 2 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 9:
			ItemIncremented += delegate
			{
				progressText.text = CurrentNadgrob.ToString();
				if (CurrentNadgrob >= 30 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 10:
			ItemIncremented += delegate
			{
				progressText.text = CurrentZombi.ToString();
				if (CurrentZombi >= 1 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 11:
			ItemIncremented += delegate
			{
				progressText.text = CurrentBin.ToString();
				if (CurrentBin >= 10 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 12:
			ItemIncremented += delegate
			{
				progressText.text = CurrentEmo.ToString();
				if (CurrentEmo >= 7 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 13:
			ItemIncremented += delegate
			{
				progressText.text = CurrentMushroom.ToString();
				if (CurrentMushroom >= 2 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 14:
			ItemIncremented += delegate
			{
				progressText.text = CurrentGeek.ToString();
				if (CurrentGeek >= 2 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 15:
			ItemIncremented += delegate
			{
				progressText.text = CurrentHudrant.ToString();
				if (CurrentHudrant >= 5 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 16:
			ItemIncremented += delegate
			{
				progressText.text = CurrentCoins.ToString();
				if (CurrentCoins >= 10 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 17:
			ItemIncremented += delegate
			{
				progressText.text = CurrentBazookaFire.ToString();
				if (CurrentBazookaFire >= 10 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 18:
			ItemIncremented += delegate
			{
				progressText.text = CurrentOld.ToString();
				if (CurrentOld >= 15 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 19:
			ItemIncremented += delegate
			{
				progressText.text = CurrentKlumba.ToString();
				if (CurrentKlumba >= 10 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 20:
			ItemIncremented += delegate
			{
				progressText.text = CurrentKingkong.ToString();
				if (CurrentKingkong >= 1 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 21:
			ItemIncremented += delegate
			{
				progressText.text = CurrentZontik.ToString();
				if (CurrentZontik >= 5 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 22:
			ItemIncremented += delegate
			{
				progressText.text = CurrentWorker.ToString();
				if (CurrentWorker >= 5 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 23:
			ItemIncremented += delegate
			{
				progressText.text = CurrentMankik.ToString();
				if (CurrentMankik >= 20 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 24:
			ItemIncremented += delegate
			{
				progressText.text = CurrentMushroom.ToString();
				if (CurrentMushroom >= 3 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 25:
			ItemIncremented += delegate
			{
				progressText.text = CurrentPozarn.ToString();
				if (CurrentPozarn >= 5 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 26:
			ItemIncremented += delegate
			{
				progressText.text = CurrentCoins.ToString();
				if (CurrentCoins >= 30 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 27:
			// Levels 23 and 27 both count Mankik, with targets 20 and 30.
			ItemIncremented += delegate
			{
				progressText.text = CurrentMankik.ToString();
				if (CurrentMankik >= 30 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 28:
			ItemIncremented += delegate
			{
				progressText.text = CurrentBicers.ToString();
				if (CurrentBicers >= 3 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 29:
			ItemIncremented += delegate
			{
				progressText.text = CurrentSvetofor.ToString();
				if (CurrentSvetofor >= 10 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		case 30:
			// Level 30 is the last; CompleteMission stops raising highestLevel there.
			ItemIncremented += delegate
			{
				progressText.text = CurrentGodzila.ToString();
				if (CurrentGodzila >= 1 && MissionCompleted != null)
				{
					MissionCompleted();
				}
			};
			break;
		}
	}

	/// <summary>
	/// Each frame points the arrow at this zone's centre, then forces its pitch to 60 degrees while
	/// keeping the yaw from LookAt. The loop ends as soon as radiuses[ID] is 0. Awake is the only
	/// place that starts it, so a later SetMission call does not restart it.
	/// </summary>
	private IEnumerator CrUpdateArrow()
	{
		while (radiuses[ID] != 0f)
		{
			arrow.LookAt(transform);
			tmpVect3 = arrow.eulerAngles;
			tmpVect3.x = 60f;
			arrow.eulerAngles = tmpVect3;
			yield return null;
		}
	}

	public void SetMission(int id)
	{
		ID = id;
		// With radius 0 the player is treated as already inside the zone. Otherwise the zone moves
		// to positions[id] when that entry is set, stays where it is when the entry is null, and
		// correct_zone stays false until OnTriggerEnter.
		if (radiuses[id] == 0f)
		{
			GetComponent<SphereCollider>().enabled = false;
			correct_zone = true;
			arrow.gameObject.SetActive(false);
		}
		else
		{
			GetComponent<SphereCollider>().enabled = true;
			arrow.gameObject.SetActive(true);
			if (positions[id] != null)
			{
				transform.position = positions[id].position;
			}
			GetComponent<SphereCollider>().radius = radiuses[id];
			Debug.Log(radiuses[id]);
			correct_zone = false;
		}
		// Descriptions store line breaks as the two characters backslash and n, which are turned
		// into real newlines here.
		textManager.ShowText(descriptions[id].Replace("\\n", "\n"));
	}

	private void OnTriggerEnter(Collider col)
	{
		// Only colliders tagged Player count: entering the zone sets correct_zone and hides the
		// arrow, and leaving reverses both.
		if (col.tag == "Player")
		{
			correct_zone = true;
			arrow.gameObject.SetActive(false);
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player")
		{
			correct_zone = false;
			arrow.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Draws a translucent red sphere of the current mission radius in the editor; before Awake
	/// sets ID it is 0, so radiuses[0] is drawn.
	/// </summary>
	private void OnDrawGizmos()
	{
		Gizmos.color = new Color(1f, 0f, 0f, 0.5f);
		Gizmos.DrawSphere(transform.position, radiuses[ID]);
	}

	public void CompleteMission()
	{
		// Invoked without a null check, so MissionCompleted needs a subscriber or this call
		// throws.
		MissionCompleted();
		// Unlocks a level only when the highest unlocked one, below 30, is being played.
		// missionLevel 5 with highestLevel 5 becomes 6 and is saved; replaying level 3 changes
		// nothing.
		if (PlayerData.missionLevel == PlayerData.highestLevel && PlayerData.missionLevel < 30)
		{
			PlayerData.highestLevel++;
			PlayerData.instance.SaveData();
		}
		AudioM.PlaySound("event");
		// The reward uses the same mission id as the zone arrays.
		win_screen.Show(rewards[ID]);
	}

	/// <summary>
	/// Each handled type goes through its property setter, so it raises ItemIncremented exactly
	/// once. Bazooka and No change nothing and raise no event, as do types with no case here, such
	/// as Pole, Barrel and Bottle.
	/// </summary>
	public void IncrementItem(ItemType item)
	{
		switch (item)
		{
		case ItemType.BazookaFire:
			CurrentBazookaFire++;
			break;
		// Reached from the PeopleAISimple fall sequence when a pushed character goes down.
		case ItemType.Man:
			CurrentMan++;
			break;
		case ItemType.Dog:
			CurrentDog++;
			break;
		case ItemType.Bench:
			CurrentBench++;
			break;
		case ItemType.Fence:
			CurrentFence++;
			break;
		case ItemType.Box:
			CurrentBox++;
			break;
		case ItemType.Coin:
			CurrentCoins++;
			break;
		case ItemType.Svetofor:
			CurrentSvetofor++;
			break;
		case ItemType.Hudrant:
			CurrentHudrant++;
			break;
		case ItemType.Cat:
			CurrentCatKik++;
			break;
		case ItemType.Geek:
			CurrentGeek++;
			break;
		case ItemType.Lamp:
			CurrentLamp++;
			break;
		case ItemType.Zontik:
			CurrentZontik++;
			break;
		case ItemType.Hippy:
			CurrentHippy++;
			break;
		case ItemType.Nadgrob:
			CurrentNadgrob++;
			break;
		case ItemType.Zombi:
			CurrentZombi++;
			break;
		case ItemType.Bin:
			CurrentBin++;
			break;
		case ItemType.Emo:
			CurrentEmo++;
			break;
		case ItemType.Roker:
			CurrentRoker++;
			break;
		case ItemType.Pozarn:
			CurrentPozarn++;
			break;
		case ItemType.BazookaKill:
			CurrentBazookaKill++;
			break;
		case ItemType.Old:
			CurrentOld++;
			break;
		case ItemType.Mankik:
			CurrentMankik++;
			break;
		case ItemType.Klumba:
			CurrentKlumba++;
			break;
		case ItemType.Worker:
			CurrentWorker++;
			break;
		case ItemType.Kingkong:
			CurrentKingkong++;
			break;
		case ItemType.Mushroom:
			CurrentMushroom++;
			break;
		case ItemType.Bicers:
			CurrentBicers++;
			break;
		case ItemType.Godzila:
			CurrentGodzila++;
			break;
		case ItemType.FuelAutomat:
			CurrentFuelAutomat++;
			break;
		case ItemType.Bazooka:
			break;
		case ItemType.No:
			break;
		case ItemType.HealthPack:
			CurrentHealthPack++;
			break;
		case ItemType.Peeing:
			CurrentPee++;
			break;
		}
	}
}
