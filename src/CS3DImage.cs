/*
 * Draws one texture on a four-vertex quad mesh on this GameObject, adding a MeshFilter and
 * MeshRenderer when they are missing. Set, Init and Init_Awake share one path: fetch the
 * components, create the mesh once, clear it, find the world half-size, write vertices, UVs,
 * triangles and vertex colours, and put m_texture on the renderer's material. They differ in where
 * the size comes from. Set takes a pixel size and scales it through Resize, Init uses the screen
 * size and then hides the object, and Init_Awake fills the main camera's orthographic view.
 */
using UnityEngine;

public class CS3DImage : MonoBehaviour 
{
	[SerializeField]
	bool		_InitLoad;
	
	/// <summary>
	/// Reused four-element buffers, overwritten by Calcvertices and CalcUV on every build.
	/// </summary>
	protected Vector3[] vertices = new Vector3[4];
	protected Vector2[] uvs = new Vector2[4];
	/// <summary>
	/// Two triangles share the 1–3 diagonal: (0,1,3) is bottom-left, top-left, bottom-right and
	/// (3,1,2) is bottom-right, top-left, top-right, in the corner order that Calcvertices writes.
	/// </summary>
	protected int[] faces = new int[6] {
		0, 1, 3, 3, 1, 2,
	};

    protected MeshFilter meshFilter;
	protected MeshRenderer meshRenderer;
	protected Mesh mesh;


	public Texture2D m_texture;
	
	/// <summary>
	/// Full world-space quad size; Calcvertices gets half of each, so the quad is centred on the
	/// transform.
	/// </summary>
	private float worldTxWidth;
	private float worldTyHeight;

	// 원래의 그림의 크기를 저장한다.
	private float textureWidth;
	private float textureHeight;	

	/// <summary>
	/// Scale factors handed to Resize; Init resets both to 1.
	/// </summary>
	private float xcurScaleFactor;
	private float ycurScaleFactor;

	public void Set( string imagepath, Vector3 pos,
					 int width, int height, 
					 float xScale, float yScale, 
					 float ForceScale
					) 
	{
		gameObject.SetActive(true);
		xcurScaleFactor = xScale;
		ycurScaleFactor = yScale;


		meshFilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));

		if (meshFilter == null)
		{
			meshFilter = gameObject.AddComponent<MeshFilter>();
		}

		meshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));

		if (meshRenderer == null)
		{
			meshRenderer = gameObject.AddComponent<MeshRenderer>();
		}

		
		// The mesh is created once per component and then kept, so later calls clear and refill
		// the same mesh.
		if (mesh == null)
		{
			// 중복되지 않는 메시로 만들기 위해 new Mesh라는 새로프로퍼티를 사용한다!!
	        meshFilter.sharedMesh = new Mesh();
	        mesh = meshFilter.sharedMesh;			
		}

		if (meshRenderer.sharedMaterial != null)
		{
			if (meshRenderer.sharedMaterial.GetTexture ("_MainTex") != null)
			{
				m_texture = meshRenderer.sharedMaterial.GetTexture("_MainTex") as Texture2D;
			}
		}
		else
		{
			Debug.LogWarning("Sprite on GameObject \"" + this.name + "\" has not been assigned a material.");
		}	

		// Clear removes the old vertices and triangles so the rebuild below starts from an empty
		// mesh.
		mesh.Clear();
		
		m_texture = ImgFactory.LoadImage(imagepath);

		// Resize를 하기위해 texture의 크기를 설정.
		textureWidth = width;
		textureHeight = height;
		
		// When Resize finds no camera it leaves the world size unchanged, which is 0 on a first
		// call and gives a zero-size quad.
		Resize(textureWidth, textureHeight, xcurScaleFactor, ycurScaleFactor);
		
		// Renderer.material gives this renderer its own material instance, so the texture and tint
		// here do not change the shared material.
		meshRenderer.material.mainTexture = m_texture;


		// 이미지를 설정한다.
		pos.x = pos.x * ForceScale;
		pos.y = pos.y * ForceScale;
		transform.position = pos;
		
		// Vertices must be set before mesh.triangles, because after Clear the mesh has no vertices
		// and the triangle indices 0–3 must refer to existing ones.
		Calcvertices( worldTxWidth / 2f, worldTyHeight / 2f);
		CalcUV();

		mesh.triangles = faces;
		// InitColor writes white per-vertex colours, while SetColor sets the material's tint
		// colour.
		InitColor(Color.white);
		
		SetColor( Color.white );
	}
	
	void Awake()
	{
		if (_InitLoad)
		{
			Init_Awake();
		}
	}
	
	public void Init_Awake() 
	{

  	    // With no texture assigned, nothing is built and the components are not touched.
  	    if( m_texture == null )
	    {
			return;
	    }

		meshFilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));

		if (meshFilter == null)
		{
			meshFilter = gameObject.AddComponent<MeshFilter>();
		}

		meshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));

		if (meshRenderer == null)
		{
			meshRenderer = gameObject.AddComponent<MeshRenderer>();
		}

		
		if(mesh == null)
		{
			// 중복되지 않는 메시로 만들기 위해 new Mesh라는 새로프로퍼티를 사용한다!!
	        meshFilter.sharedMesh = new Mesh();
	        mesh = meshFilter.sharedMesh;			
		}
		
		mesh.Clear();
		
		// Example: orthographicSize 5 and aspect 1.6 give height 10 and width 16, so the vertices
		// sit at ±8, ±5 and cover the camera view.
		float WorldScreenHeight = Camera.main.orthographicSize * 2.0f;
		worldTxWidth = Camera.main.aspect * WorldScreenHeight;
		worldTyHeight = WorldScreenHeight;
		
		meshRenderer.material.mainTexture = m_texture;
			
		Calcvertices( worldTxWidth / 2, worldTyHeight / 2);
		CalcUV();

		mesh.triangles = faces;
		InitColor(Color.white);
	}
	
	/// <summary>
	/// The pixel size is converted with 200 / Screen.height, so 200 pixels always map to 200 world
	/// units at any screen height. Example: Screen.height 1000, width 500, xscale 1 gives 500 × 0.2
	/// × 1 = 100.
	/// </summary>
	public void Resize(float width, float height, float xscale, float yscale)
	{
		GameObject theCameraHtml = TSingleton<CSCameraManager>.Instance.GetMainCamera();
		if( theCameraHtml != null )
		{
			// 현재 카메라의 높이(double형태). 현재 높이는 200f으로 설정해 두었다.
			float curScreenWidth = Screen.height;
			float cur = 200f / curScreenWidth;
			
			worldTxWidth = width * cur * xscale;
			worldTyHeight = height * cur * yscale;
			
		}
	}


		
	private void InitColor(Color color)
	{
		Color[] colors = new Color[4];
		colors[0] = color;
		colors[1] = color;
		colors[2] = color;
		colors[3] = color;
		
		mesh.colors = colors;
	}
	
	public void SetColor(Color color)
	{
		// No-op until a Set or Init has found the renderer.
		if(meshRenderer != null && meshRenderer.material != null)
		{
			meshRenderer.material.color = color;
		}
	}
	
	private void Calcvertices( float width, float height)
	{
		vertices[0] = new Vector3(-width, -height, 0);
		vertices[1] = new Vector3(-width, height, 0);
		vertices[2] = new Vector3(width, height, 0);
		vertices[3] = new Vector3(width, -height, 0);
			
		mesh.vertices= vertices;
	}
	
	private void CalcUV()
	{
		uvs[0] = new Vector2(0, 0);
		uvs[1] = new Vector2(0, 1);
		uvs[2] = new Vector2(1, 1);
		uvs[3] = new Vector2(1, 0);
			
		mesh.uv = uvs;
	}
	
	public void Init() 
	{
	    // Returns before any setup when m_texture is null, so it must be assigned first, for
	    // example in the inspector or through SetMainTexture.
	    if( m_texture == null )
	    {
			return;
	    }

		meshFilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));

		if (meshFilter == null)
		{
			meshFilter = gameObject.AddComponent<MeshFilter>();
		}

		meshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));

		if (meshRenderer == null)
		{
			meshRenderer = gameObject.AddComponent<MeshRenderer>();
		}

		
		if (mesh == null)
		{
			// 중복되지 않는 메시로 만들기 위해 new Mesh라는 새로프로퍼티를 사용한다!!
	        meshFilter.sharedMesh = new Mesh();
	        mesh = meshFilter.sharedMesh;			
		}

		if (meshRenderer.sharedMaterial != null)
		{
			if (meshRenderer.sharedMaterial.GetTexture ("_MainTex") != null)
			{
				m_texture = meshRenderer.sharedMaterial.GetTexture("_MainTex") as Texture2D;
			}
		}
		else
		{
			Debug.LogWarning("Sprite on GameObject \"" + this.name + "\" has not been assigned a material.");
		}	

		mesh.Clear();
		
		// Resize를 하기위해 texture의 크기를 설정.
		textureWidth = Screen.width;
		textureHeight = Screen.height;
		
		xcurScaleFactor = 1.0f;
		ycurScaleFactor = 1.0f;

		
		Resize(textureWidth, textureHeight, xcurScaleFactor, ycurScaleFactor);		

		meshRenderer.material.mainTexture = m_texture;
			
		Calcvertices( worldTxWidth / 2, worldTyHeight / 2);
		CalcUV();

		mesh.triangles = faces;
		InitColor(Color.white);
		
		SetColor( Color.white );
		
		// Leaves the quad built but hidden; Set turns the object back on.
		gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// The field is always stored. The material is updated only when a renderer is already known,
	/// otherwise a later Init or Init_Awake applies it.
	/// </summary>
	public void SetMainTexture(Texture2D texture)
	{
		m_texture = texture;
		
		if(meshRenderer != null && meshRenderer.material != null)
		{
			meshRenderer.material.mainTexture = m_texture;
		}
	}
}
