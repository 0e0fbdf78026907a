/*
 * Manages a scrolling row of five display cells lettered A to E, each built from a praise text, an
 * image, a praise button, a share button and a background button found by child name. Init wires
 * these widgets once into Cells and then calls reset, which refills UnusedCells with every cell,
 * calls Save on each and activates all children. SetNextCell then hands show data to the cell that
 * UnusedCells.Forward(0, true) yields. Every frame, Update compares the row's horizontal world
 * extent with the canvas extent and hides or shows all children.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Cell = System.Collections.Generic.Dictionary<string, string>;
using Store = System.Collections.Generic.Dictionary<string, string>;
using DataDictionary = System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>;
using EventDelegate = UIEventListener.VoidDelegate;

public class FashionShowCloseBox : VirtualScrollRectItem {

	Text A_PraiseText;
	Text B_PraiseText;
	Text C_PraiseText;
	Text D_PraiseText;
	Text E_PraiseText;

	Image A_Img;
	Image B_Img;
	Image C_Img;
	Image D_Img;
	Image E_Img;

	Button A_DisplayBackground;
	Button A_PraiseButton;
	Button A_ShareButton;

	Button B_DisplayBackground;
	Button B_PraiseButton;
	Button B_ShareButton;

	Button C_DisplayBackground;
	Button C_PraiseButton;
	Button C_ShareButton;

	Button D_DisplayBackground;
	Button D_PraiseButton;
	Button D_ShareButton;

	Button E_DisplayBackground;
	Button E_PraiseButton;
	Button E_ShareButton;

	public RectTransform m_rectTrans;
	/// <summary>
	/// Fetches the RectTransform on first access and caches it, so Update does not call
	/// GetComponent every frame.
	/// </summary>
	public RectTransform rectTrans{get{if(m_rectTrans == null) m_rectTrans = GetComponent<RectTransform>();return m_rectTrans; }}

	public Canvas m_canvas;
	/// <summary>
	/// On first access, this looks up the canvas and stores its left and right world-space edges,
	/// which are then kept. For example, with position.x 540, rect.xMin -540, rect.xMax 540 and
	/// scaleFactor 1, canvasMin is 0 and canvasMax is 1080.
	/// </summary>
	public Canvas canvas { get{ if(m_canvas == null){m_canvas = ResourceManager.Get<Canvas>(CanvasLabel.Canvas, true);var CanvasRect = m_canvas.GetComponent<RectTransform>();canvasMin = CanvasRect.position.x + (CanvasRect.rect.xMin * m_canvas.scaleFactor);canvasMax = CanvasRect.position.x + (CanvasRect.rect.xMax * m_canvas.scaleFactor);} return m_canvas; }}
	/// <summary>
	/// Stays 0 until the canvas getter first runs. Update reads the getter in its left operand
	/// before it reads these fields, so they are filled in time.
	/// </summary>
	public float canvasMin;
	public float canvasMax;

	public List<FashionShowCloseCell> Cells = new List<FashionShowCloseCell>();
	public List<FashionShowCloseCell> UnusedCells = new List<FashionShowCloseCell>();

	public override bool Init()
	{
		// When base.Init reports true, the lookups are skipped and true is passed through.
		// Otherwise the widgets are wired and the method returns false.
		if(base.Init()) return true;
		
		Dictionary<string, Transform> dict = new Dictionary<string, Transform>();
		// Every lookup below uses the Dictionary indexer, so a key that CompileDic did not put in
		// dict throws KeyNotFoundException.
		Auxiliary.CompileDic(transform, dict, true);
		
		A_PraiseText = dict[FashionShowCloseBoxLabel.A_PraiseText].GetComponent<Text>();
		B_PraiseText = dict[FashionShowCloseBoxLabel.B_PraiseText].GetComponent<Text>();
		C_PraiseText = dict[FashionShowCloseBoxLabel.C_PraiseText].GetComponent<Text>();
		D_PraiseText = dict[FashionShowCloseBoxLabel.D_PraiseText].GetComponent<Text>();
		E_PraiseText = dict[FashionShowCloseBoxLabel.E_PraiseText].GetComponent<Text>();

		// The image keys are literal strings. FashionShowCloseBoxLabel has no entries for them.
		A_Img = dict["A_Image"].GetComponent<Image>();
		B_Img = dict["B_Image"].GetComponent<Image>();
		C_Img = dict["C_Image"].GetComponent<Image>();
		D_Img = dict["D_Image"].GetComponent<Image>();
		E_Img = dict["E_Image"].GetComponent<Image>();


		A_DisplayBackground = dict[FashionShowCloseBoxLabel.A_DisplayBackground].GetComponent<Button>();
		A_PraiseButton = dict[FashionShowCloseBoxLabel.A_PraiseButton].GetComponent<Button>();
		A_ShareButton = dict[FashionShowCloseBoxLabel.A_ShareButton].GetComponent<Button>();

		B_DisplayBackground = dict[FashionShowCloseBoxLabel.B_DisplayBackground].GetComponent<Button>();
		B_PraiseButton = dict[FashionShowCloseBoxLabel.B_PraiseButton].GetComponent<Button>();
		B_ShareButton = dict[FashionShowCloseBoxLabel.B_ShareButton].GetComponent<Button>();

		C_DisplayBackground = dict[FashionShowCloseBoxLabel.C_DisplayBackground].GetComponent<Button>();
		C_PraiseButton = dict[FashionShowCloseBoxLabel.C_PraiseButton].GetComponent<Button>();
		C_ShareButton = dict[FashionShowCloseBoxLabel.C_ShareButton].GetComponent<Button>();

		D_DisplayBackground = dict[FashionShowCloseBoxLabel.D_DisplayBackground].GetComponent<Button>();
		D_PraiseButton = dict[FashionShowCloseBoxLabel.D_PraiseButton].GetComponent<Button>();
		D_ShareButton = dict[FashionShowCloseBoxLabel.D_ShareButton].GetComponent<Button>();

		E_DisplayBackground = dict[FashionShowCloseBoxLabel.E_DisplayBackground].GetComponent<Button>();
		E_PraiseButton = dict[FashionShowCloseBoxLabel.E_PraiseButton].GetComponent<Button>();
		E_ShareButton = dict[FashionShowCloseBoxLabel.E_ShareButton].GetComponent<Button>();

		// The order of Cells is A to E, and reset copies this order into UnusedCells.
		Cells.Add(new FashionShowCloseCell(A_PraiseText, A_Img, A_PraiseButton, A_ShareButton, A_DisplayBackground));
		Cells.Add(new FashionShowCloseCell(B_PraiseText, B_Img, B_PraiseButton, B_ShareButton, B_DisplayBackground));
		Cells.Add(new FashionShowCloseCell(C_PraiseText, C_Img, C_PraiseButton, C_ShareButton, C_DisplayBackground));
		Cells.Add(new FashionShowCloseCell(D_PraiseText, D_Img, D_PraiseButton, D_ShareButton, D_DisplayBackground));
		Cells.Add(new FashionShowCloseCell(E_PraiseText, E_Img, E_PraiseButton, E_ShareButton, E_DisplayBackground));

		reset();

		return false;
	}
	public bool HaveUnusedCell()
	{
		return UnusedCells.Count > 0;
	}
	public void SetNextCell(GetFashionShowData data)
	{
		// The cell choice rests only on how many entries UnusedCells holds. With exactly five,
		// which is the count right after reset, the cell gets 37.5 and a uniform scale of
		// 0.8442904. Any other count gives 17.5 and 1.763814.
		float uiScale = UnusedCells.Count == 5 ? 37.5f : 17.5f;
		Vector3 scale = UnusedCells.Count == 5 ? new Vector3(0.8442904f, 0.8442904f, 0.8442904f) : new Vector3(1.763814f, 1.763814f, 1.763814f);
		FashionShowCloseCell cell = UnusedCells.Forward(0, true);
		cell.Init(uiScale, scale, data);
	}
	public void reset()
	{
		// Builds a new list as a copy, so taking cells out of UnusedCells leaves Cells intact.
		UnusedCells = new List<FashionShowCloseCell>(Cells);
		foreach (FashionShowCloseCell cell in Cells) {
			cell.Save();
		}
		EnableAll();
	}
	public void Update()
	{
		// The row is hidden only when it lies wholly outside the canvas: its right edge is left of
		// canvasMin, or its left edge is right of canvasMax. For example, with position.x 1200,
		// rect xMin -100 and scaleFactor 1, the left edge is 1100, which is greater than 1080, so
		// the row is hidden. Any partial overlap keeps it shown.
		if (rectTrans.position.x + (rectTrans.rect.xMax * canvas.scaleFactor) < canvasMin) {
			DisableAll();
		}
		else if (rectTrans.position.x + (rectTrans.rect.xMin * canvas.scaleFactor) > canvasMax)
		{
			DisableAll();
		}
		else
		{
			EnableAll();
		}
	}
	public void EnableAll()
	{
		// Only direct children are toggled while the row itself stays active. This way Update,
		// which Unity stops calling on an inactive object, can still re-enable them.
		for (int num = 0; num < transform.childCount; num++)
		{
			transform.GetChild(num).SetActive(true);
		}
	}
	public void DisableAll()
	{
		for (int num = 0; num < transform.childCount; num++)
		{
			transform.GetChild(num).SetActive(false);
		}
	}
}
/// <summary>
/// Holds the child-name keys for Init. The HorizontalGroup entries and FashionShowCloseBox are not
/// read in this file.
/// </summary>
public class FashionShowCloseBoxLabel
{
	public static string FashionShowCloseBox = "FashionShowCloseBox";
	public static string A_DisplayBackground = "A_DisplayBackground";
	public static string A_HorizontalGroup = "A_HorizontalGroup";
	public static string A_PraiseButton = "A_PraiseButton";
	public static string A_PraiseText = "A_PraiseText";
	public static string A_ShareButton = "A_ShareButton";
	public static string B_DisplayBackground = "B_DisplayBackground";
	public static string B_HorizontalGroup = "B_HorizontalGroup";
	public static string B_PraiseButton = "B_PraiseButton";
	public static string B_PraiseText = "B_PraiseText";
	public static string B_ShareButton = "B_ShareButton";
	public static string C_DisplayBackground = "C_DisplayBackground";
	public static string C_HorizontalGroup = "C_HorizontalGroup";
	public static string C_PraiseButton = "C_PraiseButton";
	public static string C_PraiseText = "C_PraiseText";
	public static string C_ShareButton = "C_ShareButton";
	public static string D_DisplayBackground = "D_DisplayBackground";
	public static string D_HorizontalGroup = "D_HorizontalGroup";
	public static string D_PraiseButton = "D_PraiseButton";
	public static string D_PraiseText = "D_PraiseText";
	public static string D_ShareButton = "D_ShareButton";
	public static string E_DisplayBackground = "E_DisplayBackground";
	public static string E_HorizontalGroup = "E_HorizontalGroup";
	public static string E_PraiseButton = "E_PraiseButton";
	public static string E_PraiseText = "E_PraiseText";
	public static string E_ShareButton = "E_ShareButton";
}
