using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base manager.
/// 
/// Script que controla todos los aspectos que controlan la base donde está el hechizo
/// Como central en el escenario.
/// Controla los botones de la base.
/// Controla las llamas de los vértices.
/// Controla el aro de activación del hechizo.
/// Controla los puntos que señalan el punto por el que hay que pasar en los hechizos.
/// 
/// </summary>

public class BaseManager : MonoBehaviour
{
	public static BaseManager Ins;
	public int oldBase = Game.c_Base;

	[Header("Vertex Positions")]
	public List<VertexPositions> vertexPosList;

	[Header("Vertex Buttons")]
	public List<GameObject> vertexButtonList;

	[Header("Flames")]
	public List<Transform> flameList;

	[Header("Spell Dots")]
	public List<Transform> spellDotsList;
	private List<GameObject> c_SpellDots;

	[Header("Ring Images")]
	public SpriteRenderer RingImg;
	public List<Sprite> ringImageList;

	public bool baseChanged;

	[Header("Color alphas")]
	public Color colorAlphaFull;
	public Color colorAlphaMedium;

	void Awake()
	{
		Ins = this;

		c_SpellDots = new List<GameObject>();
	}

	public void setBase(int _base)
	{
		oldBase = _base;
		Game.c_Base = _base;

		//set base value after setting c_Base
		switch (_base)
		{
			case Game.BASE_4: Game.c_Base_value = 4; break;
			case Game.BASE_5: Game.c_Base_value = 5; break;
			case Game.BASE_6: Game.c_Base_value = 6; break;
			case Game.BASE_7: Game.c_Base_value = 7; break;
			case Game.BASE_8: Game.c_Base_value = 8; break;
		}

		if (baseChanged)
		{
			return;
		}
		setBaseElements();
	}

	public void setBaseElements()
	{
		//Tenemos que generar todo el escenario con los botones de ataque

		//Pintamos las tuercas
		setUpButtons();
		//Pintamos el anillo
		setUpRingImage();
		//Pintamos las llamas
		setUpFlames();
		// Estableces la lista donde pintas los puntos de data
		setSpellDots();

		//Establecemos la carta que corresponda (cambiamos backgroud y líneas)
		CardsManager.Ins.setCard(Game.c_Base);
}

	public void setUpRingImage()
	{
		// Cambias la imagen de la base en el anillo
		RingImg.sprite = LevelManager.Ins.CurrentHero.mHeroElements.ringImageList[Game.c_Base - 1];
	}

	public void setUpRingImage(int _pos)
	{
		// Cambias la imagen de la base en el anillo
		RingImg.sprite = LevelManager.Ins.CurrentHero.mHeroElements.ringImageList[_pos];
	}

	public void setUpButtons()
	{
		for (int i = 0; i < vertexButtonList.Count; i++)
		{
			vertexButtonList[i].SetActive(false);
			// Base value puede tener 4, 5, 6, 7 u 8
			if (i < Game.c_Base_value)
			{
				vertexButtonList[i].SetActive(true);
				vertexButtonList[i].transform.position = vertexPosList[Game.c_Base - 1].getPosition(i); //You need -1 to match c_Base numbers with vertex position list number
			}
		}
	}

	public void deactivateButtons()
	{
		for (int i = 0; i < vertexButtonList.Count; i++)
		{
			vertexButtonList[i].SetActive(false);
		}
	}

	public void setUpFlames()
	{
		for (int i = 0; i < Game.c_Base_value; i++)
		{
			Vector3 pos = vertexPosList[Game.c_Base - 1].getPosition(i);
			pos.z = -7;
			flameList[i].position = pos;
		}
	}

	public void setSpellDots()
	{
		c_SpellDots.Clear();

		for (int i = 0; i < spellDotsList.Count; i++)
		{
			spellDotsList[i].gameObject.SetActive(false);
			if (i < Game.c_Base_value)
			{
				spellDotsList[i].position = vertexPosList[Game.c_Base - 1].getPosition(i); //You need -1 to match c_Base numbers with vertex position list number
				c_SpellDots.Add(spellDotsList[i].gameObject);
			}
		}
	}

	public void showSpellDots()
	{
		if (SSManager.Ins.isActive())
		{
			return;
		}

		for (int i = 0; i < c_SpellDots.Count; i++)
		{
			c_SpellDots[i].SetActive(true);
			c_SpellDots[i].GetComponent<SpriteRenderer>().color = colorAlphaFull;
			c_SpellDots[i].GetComponent<Animator>().Play(Game.getHeroId());
		}
	}

	public void showSpellDots(int[] _gesture)
	{
		if (SSManager.Ins.isActive())
		{
			return;
		}

		for (int i = 0; i < _gesture.Length; i++)
		{
			c_SpellDots[_gesture[i] - 1].SetActive(true);
			c_SpellDots[_gesture[i] - 1].GetComponent<SpriteRenderer>().color = colorAlphaMedium;
			c_SpellDots[_gesture[i] - 1].GetComponent<Animator>().Play(Game.getHeroId());
		}
	}

	public void hideSpellDots()
	{
		for (int i = 0; i < c_SpellDots.Count; i++)
		{
			c_SpellDots[i].SetActive(false);
		}
	}

	public void spellDotsAfterError()
	{
		Invoke("showSpellDots", 0.2f);
	}

	public List<GameObject> getSpellDotList()
	{
		return c_SpellDots;
	}

	public void pauseSpellDotsAnim()
	{
		for (int i = 0; i < c_SpellDots.Count; i++)
		{
			c_SpellDots[i].GetComponent<Animator>().Play(Game.getHeroId());
			c_SpellDots[i].GetComponent<Animator>().speed = 0;
		}
	}

	public void unpauseSpellDotsAnim()
	{
		for (int i = 0; i < c_SpellDots.Count; i++)
		{
			c_SpellDots[i].GetComponent<Animator>().speed = 1;
		}
	}
}
