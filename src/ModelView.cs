using UnityEngine;

/// <summary>
/// Shows one model through its own camera, far from the scene on the UI layer. RenderBufferMode
/// renders into RenderTarget when Show is called; ViewPortMode draws straight into the rect on
/// screen. The model stands z beyond the base distance and y below the camera, turned by rotY,
/// and is turned further by dragging inside the touch rect.
/// </summary>
public class ModelView
{
	private const float BASE_DISTANCE = 2.5f;
	private const float ROTATE_SPEED = 1f;

	private static int viewCount;

	private GameObject root;
	private Camera camera;
	private GameObject model;
	private ViewMode mode;
	private Rect touchRect;
	private float posZ;
	private float posY;
	private float rotY;
	private bool isDragging;
	private float lastX;

	public RenderTexture RenderTarget { get; private set; }

	public ModelView(Rect rect, GameObject model, float z = 0.5f, ViewMode mode = ViewMode.RenderBufferMode, float y = 0.7f, int width = 512, int height = 512, float rotY = 0f)
	{
		this.mode = mode;
		touchRect = rect;
		root = new GameObject("ModelView");
		root.transform.position = new Vector3(10000f + 100f * viewCount++, -10000f, 0f);
		camera = root.AddComponent<Camera>();
		camera.clearFlags = CameraClearFlags.SolidColor;
		camera.backgroundColor = Color.clear;
		camera.cullingMask = 1 << LayerMask.NameToLayer("UI");
		camera.fieldOfView = 30f;
		camera.farClipPlane = 50f;
		if (mode == ViewMode.RenderBufferMode)
		{
			RenderTarget = new RenderTexture(width, height, 24);
			camera.targetTexture = RenderTarget;
			camera.enabled = false;
		}
		else
		{
			camera.pixelRect = new Rect(rect.x * GUIManager.gui_scale.x, Screen.height - (rect.y + rect.height) * GUIManager.gui_scale.y,
				rect.width * GUIManager.gui_scale.x, rect.height * GUIManager.gui_scale.y);
		}
		SetModel(model, z, y, rotY);
	}

	public GameObject Model()
	{
		return model;
	}

	public GameObject SetModel(GameObject newModel)
	{
		return SetModel(newModel, posZ, posY, rotY);
	}

	/// <summary>
	/// Puts newModel in the view and hands back the model it replaces, taken out and hidden.
	/// </summary>
	public GameObject SetModel(GameObject newModel, float z, float y, float rotY)
	{
		GameObject old = model;
		if (old != null && old != newModel)
		{
			old.transform.parent = null;
			old.SetActive(false);
		}
		model = newModel;
		posZ = z;
		posY = y;
		this.rotY = rotY;
		if (model != null)
		{
			model.SetActive(true);
			UpdateToView();
		}
		return old == newModel ? null : old;
	}

	/// <summary>
	/// Places the model again and puts all its parts, also ones attached since, on the view's layer.
	/// </summary>
	public void UpdateToView()
	{
		if (model == null || root == null)
		{
			return;
		}
		model.transform.parent = root.transform;
		model.transform.localPosition = new Vector3(0f, -posY, BASE_DISTANCE + posZ);
		model.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f + rotY, 0f));
		Utils.SetLayer(model, LayerMask.NameToLayer("UI"));
	}

	public void ResizeTouchRect(Rect rect)
	{
		touchRect = rect;
	}

	/// <summary>
	/// Turns the model while the mouse drags from inside the touch rect.
	/// </summary>
	public void Update()
	{
		InputManager input = Control.inputManager;
		Vector2 pos = input.ScaledScreenMousePosition;
		if (input.GetMouseButtonDown(0))
		{
			isDragging = touchRect.Contains(pos);
			lastX = pos.x;
		}
		else if (isDragging && input.GetMouseButton(0))
		{
			rotY -= (pos.x - lastX) * ROTATE_SPEED;
			lastX = pos.x;
			UpdateToView();
		}
		if (input.GetMouseButtonUp(0))
		{
			isDragging = false;
		}
	}

	public void Show()
	{
		if (mode == ViewMode.RenderBufferMode && camera != null && model != null)
		{
			camera.Render();
		}
	}

	public void Free()
	{
		SetModel(null);
		if (RenderTarget != null)
		{
			RenderTarget.Release();
			RenderTarget = null;
		}
		if (root != null)
		{
			Object.Destroy(root);
			root = null;
			camera = null;
		}
	}
}
