/*
 * Wraps one sprite from a SpriteManager that is located by scene object name, and keeps its own
 * copy of position, offsets, size, scale, rotation, alignment and UV frames. Each setter stores a
 * field and then calls a private _Update helper. That helper compares the new value with the
 * sprite or its client transform, returns early when nothing changed, and otherwise writes it.
 * Position, scale and rotation writes set m_bTransformNeeded, and DoTransform later consumes that
 * flag by calling Sprite.Transform while the sprite is shown. Size, offset and alignment changes
 * made while hidden are only flagged, and Show(true) applies them. Create must run before the
 * setters, because they dereference m_sprite.
 */
using System.Collections;
using UnityEngine;

public class JSprite
{
	public enum HALIGN
	{
		LEFT,
		CENTER,
		RIGHT
	}

	public enum VALIGN
	{
		BOTTOM,
		CENTER,
		TOP
	}

	/// <summary>
	/// Supplies the sprite prefab in Create and, for subclasses, input and audio.
	/// </summary>
	protected JSceneManager		m_sceneManagerRef	= null;
	protected SpriteManager		m_spriteManagerRef	= null;
	protected Sprite			m_sprite			= null;
	protected string			m_spriteManagerName	= string.Empty;

	/// <summary>
	/// Advanced by Update; nothing in this class reads it.
	/// </summary>
	protected float				m_localTime		= 0;
	/// <summary>
	/// When true, _UpdateSpritePos snaps positions to the centre of a whole pixel; JSpriteChar
	/// turns it off.
	/// </summary>
	protected bool				m_bPixelPerfect	= true;

	/// <summary>
	/// Requested transform position before any pixel snapping; m_posOffset is combined with the
	/// alignment shift into sprite.offset.
	/// </summary>
	private Vector2				m_pos			= Vector2.zero;
	private Vector2				m_posOffset		= Vector2.zero;
	private Vector2				m_uvOffset		= Vector2.zero;
	private Vector2				m_size			= Vector2.zero;
	/// <summary>
	/// m_scale times m_scaleOffset gives the transform's localScale, so one can be animated without
	/// losing the other.
	/// </summary>
	private Vector2				m_scale			= Vector2.one;
	private Vector2				m_scaleOffset	= Vector2.one;

	private float				m_rot			= 0;
	private float				m_rotOffset		= 0;

	private JSprite.HALIGN		m_alignH		= JSprite.HALIGN.CENTER;
	private JSprite.VALIGN		m_alignV		= JSprite.VALIGN.CENTER;

	/// <summary>
	/// Index into m_uvFrames; it must stay below the frame count, because _UpdateSpriteUVPos
	/// indexes the list without a check.
	/// </summary>
	private int					m_uvFrameIndex	= 0;
	/// <summary>
	/// Holds the JIntVector2 pixel position of each frame's lower-left corner; Create seeds frame 0
	/// through SetUVPos.
	/// </summary>
	private ArrayList			m_uvFrames		= new ArrayList();

	/// <summary>
	/// Texture size in pixels, read from _MainTex in Create; it is the divisor that turns pixel UVs
	/// into 0..1 UVs.
	/// </summary>
	private JIntVector2			m_textureSize	= JIntVector2.zero;
    /// <summary>
    /// Set when the sprite's geometry must be rebuilt by DoTransform, or when a size or offset
    /// change was deferred while hidden.
    /// </summary>
    private bool				m_bTransformNeeded = false;

	private float				m_alpha	= 1;
	private bool				m_bShown	= true;

	public JSprite(JSceneManager sceneManager)
	{
		m_sceneManagerRef = sceneManager;
	}

	/// <summary>
	/// The named object must exist and carry a SpriteManager component.
	/// </summary>
	public static void SortDrawingOrder(string spriteManagerName)
	{
		GameObject go = GameObject.Find(spriteManagerName);
		SpriteManager spriteManager = go.GetComponent<SpriteManager>();
		spriteManager.SortDrawingOrder();
	}

	~JSprite()
	{
	}

	public virtual void Create(string spriteManagerName)
	{
		m_spriteManagerName = spriteManagerName;
		Create();
	}

	/// <summary>
	/// Texture size is read before SetUVSize because that method divides by it. m_bShown is set
	/// true before SetSize so the size is applied at once instead of deferred. SetUVPos creates
	/// frame 0 so the frame list is never empty afterwards. m_scale, m_scaleOffset, m_posOffset and
	/// alignment are not reset here, and the new transform's scale is not set.
	/// </summary>
	public virtual void Create()
	{
		GameObject go = GameObject.Find(m_spriteManagerName);
		m_spriteManagerRef = go.GetComponent<SpriteManager>();
		m_textureSize.x = m_spriteManagerRef.material.GetTexture("_MainTex").width;
		m_textureSize.y = m_spriteManagerRef.material.GetTexture("_MainTex").height;

		GameObject goNew = GameObject.Instantiate(m_sceneManagerRef.SpritePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		m_sprite = m_spriteManagerRef.AddSprite(goNew,0,0,0,0,0,0);
		
		m_uvOffset = Vector2.zero;
		
		m_rot = 0;
		m_rotOffset = 0;
		
		m_uvFrameIndex = 0;
		m_alpha = 1;
		m_bShown = true;
		m_bTransformNeeded = false;

		SetPos(0,0);
		SetSize(m_textureSize.x,m_textureSize.y);
		SetUVPos(0,0);
		SetUVSize(m_textureSize.x, m_textureSize.y);
	}

	/// <summary>
	/// The client is held in a local so the GameObject can still be destroyed after the sprite is
	/// removed from the manager. Clearing the frames lets a later Create start again at frame 0. A
	/// second call only clears the frame list.
	/// </summary>
	public virtual void Destroy()
	{
		if(m_sprite != null)
		{
			if(m_sprite.client != null)
			{
                m_sprite.hidden = false;
				GameObject go = m_sprite.client;
				m_spriteManagerRef.RemoveSprite(m_sprite);
				GameObject.Destroy(go);				
			}
			m_sprite = null;
		}
		m_uvFrames.Clear();
	}

	/// <summary>
	/// Subclasses call this first so local time advances before their own logic.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		m_localTime += deltaTime;
	}

	/// <summary>
	/// Every position setter and shift funnels into _UpdateSpritePos, which writes the transform at
	/// once, even while the sprite is hidden.
	/// </summary>
	public void SetPos(Vector2 pos)
	{
		m_pos = pos;
		_UpdateSpritePos();
	}

	public void SetPos(float posX, float posY)
	{
		m_pos.x = posX;
		m_pos.y = posY;
		_UpdateSpritePos();
	}

	public void SetPosX(float posX)
	{
		m_pos.x = posX;
		_UpdateSpritePos();
	}

	public void SetPosY(float posY)
	{
		m_pos.y = posY;
		_UpdateSpritePos();
	}

	public void ShiftPos(Vector2 deltaPos)
	{
		m_pos += deltaPos;
		_UpdateSpritePos();
	}

	public void ShiftPos(float deltaPosX, float deltaPosY)
	{
		m_pos.x += deltaPosX;
		m_pos.y += deltaPosY;
		_UpdateSpritePos();
	}

	public void ShiftPosX(float deltaPosX)
	{
		m_pos.x += deltaPosX;
		_UpdateSpritePos();
	}

	public void ShiftPosY(float deltaPosY)
	{
		m_pos.y += deltaPosY;
		_UpdateSpritePos();
	}

	/// <summary>
	/// The X and Y variants below build a full vector and keep the other axis from the current
	/// offset.
	/// </summary>
	public void SetPosOffset(Vector2 posOffset)
	{
		m_posOffset = posOffset;
		if (m_bShown)
			_UpdateSpriteSizeAndPosOffset();
		else
			m_bTransformNeeded = true;
	}

	public void SetPosOffset(float posOffsetX, float posOffsetY)
	{
		SetPosOffset(new Vector2(posOffsetX, posOffsetY));
	}

	public void SetPosOffsetX(float posOffsetX)
	{
		SetPosOffset(new Vector2(posOffsetX, m_posOffset.y));
	}

	public void SetPosOffsetY(float posOffsetY)
	{
		SetPosOffset(new Vector2(m_posOffset.x, posOffsetY));
	}

	public void SetAlignH(JSprite.HALIGN alignH)
	{
		m_alignH = alignH;
		if (m_bShown)
			_UpdateSpriteSizeAndPosOffset();
		else
			m_bTransformNeeded = true;

	}

	public void SetAlignV(JSprite.VALIGN alignV)
	{
		m_alignV = alignV;
		if (m_bShown)
			_UpdateSpriteSizeAndPosOffset();
		else
			m_bTransformNeeded = true;
	}

	/// <summary>
	/// Size goes through the same helper as the offset because the alignment shift depends on size.
	/// </summary>
	public void SetSize(Vector2 size)
	{
		m_size = size;
		if (m_bShown)
			_UpdateSpriteSizeAndPosOffset();
		else
			m_bTransformNeeded = true;
	}

	public void SetSize(float sizeX, float sizeY)
	{
		SetSize(new Vector2(sizeX, sizeY));
	}

	public void SetSizeX(float sizeX)
	{
		SetSize (new Vector2(sizeX, m_size.y));
	}

	public void SetSizeY(float sizeY)
	{
		SetSize(new Vector2(m_size.x, sizeY));
	}

	/// <summary>
	/// Multiplies the stored size rather than the transform scale: a size of 32x16 scaled by 2
	/// becomes 64x32 with localScale unchanged.
	/// </summary>
	public void ScaleSize(Vector2 scale)
	{
		SetSize(new Vector2(m_size.x * scale.x, m_size.y * scale.y));
	}

	public void ScaleSize(float scale)
	{
		SetSize(new Vector2(m_size.x * scale, m_size.y * scale));
	}

	public void ScaleSizeX(float scaleX)
	{
		SetSize (new Vector2(m_size.x * scaleX, m_size.y));
	}

	public void ScaleSizeY(float scaleY)
	{
		SetSize(new Vector2(m_size.x, m_size.y * scaleY));
	}

	/// <summary>
	/// The final scale is m_scale times m_scaleOffset; for example, a scale of 2 with an offset of
	/// 0.9 gives a localScale of 1.8.
	/// </summary>
	public void SetScale(Vector2 scale)
	{
		m_scale = scale;
		_UpdateSpriteScale();
	}

	public void SetScale(float scale)
	{
		SetScale(new Vector2(scale, scale));
	}

	public void SetScaleX(float scaleX)
	{
		SetScale(new Vector2(scaleX, m_scale.y));
	}

	public void SetScaleY(float scaleY)
	{
		SetScale(new Vector2(m_scale.x, scaleY));
	}

	public void SetScaleOffset(Vector2 scaleOffset)
	{
		m_scaleOffset = scaleOffset;
		_UpdateSpriteScale();
	}

	public void SetScaleOffset(float scaleOffset)
	{
		SetScaleOffset(new Vector2(scaleOffset, scaleOffset));
	}

	public void SetScaleOffsetX(float scaleOffsetX)
	{
		SetScaleOffset(new Vector2(scaleOffsetX, m_scaleOffset.y));
	}

	public void SetScaleOffsetY(float scaleOffsetY)
	{
		SetScaleOffset(new Vector2(m_scaleOffset.x, scaleOffsetY));
	}

	public void SetRotation(float angle)
	{
		m_rot = angle;
		_UpdateSpriteRotation();
	}

	/// <summary>
	/// m_rot accumulates without wrapping; only the sum written to the transform is normalized.
	/// </summary>
	public void ShiftRotation(float deltaAngle)
	{
		SetRotation(m_rot + deltaAngle);
	}

	public void SetRotationOffset(float rotOffset)
	{
		m_rotOffset = rotOffset;
		_UpdateSpriteRotation();
	}
	
	/// <summary>
	/// Clamps to 0..1, keeps the current RGB, and skips SetColor when the alpha is unchanged.
	/// </summary>
	public void SetAlpha(float alpha)
	{
		m_alpha = JTools.ClampF(alpha, 0.0f, 1.0f);
        if (m_alpha == m_sprite.color.a)
            return;
		m_sprite.SetColor(new Color(m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, m_alpha));
	}

	/// <summary>
	/// Keeps the sprite's current alpha and skips the call when RGB already match. The Color
	/// overload below therefore ignores color.a.
	/// </summary>
	public void SetColor(float R, float G, float B)
	{
        if (R == m_sprite.color.r && G == m_sprite.color.g && B == m_sprite.color.b)
            return;

        m_sprite.SetColor(new Color(R, G, B, m_sprite.color.a));
	}

	public void SetColor(Color color)
	{		
		SetColor(color.r, color.g, color.b);
	}

	public void SetUVPos(int uvPosX, int uvPosY)
	{
		SetUVFrame(0, uvPosX, uvPosY);
	}

	/// <summary>
	/// An index below Count replaces that frame; any other index appends at position Count. With 2
	/// frames, SetUVFrame(5, ...) stores the frame at index 2, so frames are expected in ascending
	/// order. The sprite is refreshed only when the edited index is the current one.
	/// </summary>
	public void SetUVFrame(int frameIndex, int uvPosX, int uvPosY)
	{
		if(frameIndex < m_uvFrames.Count)
		{
			m_uvFrames[frameIndex] = new JIntVector2(uvPosX,uvPosY);
		}
		else
		{
			m_uvFrames.Add(new JIntVector2(uvPosX,uvPosY));
		}

		if(m_uvFrameIndex == frameIndex)
		{
			_UpdateSpriteUVPos();
		}
	}
		
	/// <summary>
	/// frameIndex must be below GetNumUVFrames(), because _UpdateSpriteUVPos looks it up directly.
	/// </summary>
	public void SetUVFrameIndex(int frameIndex)
	{
		m_uvFrameIndex = frameIndex;
		_UpdateSpriteUVPos();			
	}

	/// <summary>
	/// Converts pixels to a fraction of the texture: 32 pixels on a 256-pixel texture gives 0.125.
	/// </summary>
	public void SetUVSize(int uvSizeX, int uvSizeY)
	{
		float fUVSizeX = (float)uvSizeX/m_textureSize.x;
		float fUVSizeY = (float)uvSizeY/m_textureSize.y;
        if (fUVSizeX == m_sprite.uvDimensions.x && fUVSizeY == m_sprite.uvDimensions.y)
            return;

		m_sprite.uvDimensions = new Vector2(fUVSizeX, fUVSizeY);
	}	

	/// <summary>
	/// The offset is kept in pixels, normalized by JTools.NormalizeF against the texture size, and
	/// added to every frame position in _UpdateSpriteUVPos.
	/// </summary>
	public void SetUVOffset(float uvOffsetX, float uvOffsetY)
	{
		m_uvOffset.x = JTools.NormalizeF(uvOffsetX,0.0f,m_textureSize.x);
		m_uvOffset.y = JTools.NormalizeF(uvOffsetY,0.0f,m_textureSize.y);

		_UpdateSpriteUVPos();
	}

	public void ShiftUVOffset(float uvDeltaX, float uvDeltaY)
	{
		SetUVOffset(m_uvOffset.x + uvDeltaX, m_uvOffset.y + uvDeltaY);
	}

	public void SetDrawLayer(int drawLayer)
	{
		m_sprite.drawLayer = drawLayer;			
	}

	/// <summary>
	/// The null check allows calls before Create; afterwards the position is reapplied so the new
	/// snapping mode takes effect.
	/// </summary>
	public void SetPixelPerfect(bool bPixelPerfect)
	{
        if (m_bPixelPerfect == bPixelPerfect)
            return;

		m_bPixelPerfect = bPixelPerfect;
        if(m_sprite != null)
		    _UpdateSpritePos();
	}

	public Vector2 GetPos()
	{
		return m_pos;
	}

	/// <summary>
	/// Returns the applied sprite offset, which includes the alignment shift: with a width of 100,
	/// LEFT alignment and m_posOffset of 0, the X value is 50.
	/// </summary>
	public Vector2 GetPosOffset()
	{
		return m_sprite.offset;
	}

	public Vector2 GetScale()
	{
		return m_scale;
	}

	public Vector2 GetScaleOffset()
	{
		return m_scaleOffset;
	}

	/// <summary>
	/// Reads the transform, so the value is m_scale times m_scaleOffset.
	/// </summary>
	public Vector2 GetScaleFinal()
	{
		return m_sprite.client.transform.localScale;
	}

	public float GetRotation()
	{
		return m_rot;
	}

	public float GetRotationOffset()
	{
		return m_rotOffset;
	}

	public float GetRotationFinal()
	{
		return m_sprite.client.transform.eulerAngles.z;
	}

	public float GetAlpha()
	{
		return m_sprite.color.a;
	}
	
	/// <summary>
	/// Alpha is forced to 1; use GetAlpha for the real value.
	/// </summary>
	public Color GetColor()
	{
		return new Color(m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, 1.0f);
	}

	public int GetNumUVFrames()
	{
		return m_uvFrames.Count;
	}

	public int GetUVFrameIndex()
	{
		return m_uvFrameIndex;
	}

	/// <summary>
	/// Reads the sprite's applied size, which lags m_size while hidden because SetSize defers then.
	/// </summary>
	public Vector2 GetSize()
	{
		return new Vector2(m_sprite.m_width, m_sprite.m_height);
	}

	public float GetSizeX()
	{
		return m_sprite.m_width;
	}

	public float GetSizeY()
	{
		return m_sprite.m_height;
	}

	public Vector2 GetScaledSize()
	{
		return new Vector2(GetScaledSizeX(), GetScaledSizeY());
	}

	/// <summary>
	/// Multiplies the applied width by the transform's X scale.
	/// </summary>
	public float GetScaledSizeX()
	{
		return m_sprite.m_width * m_sprite.client.transform.localScale.x;
	}

	public float GetScaledSizeY()
	{
		return m_sprite.m_height * m_sprite.client.transform.localScale.y;
	}

    public bool IsTransformNeeded()
    {
        return m_bTransformNeeded;
    }

    /// <summary>
    /// While the sprite is hidden the flag stays set, so a later call after Show(true) still
    /// rebuilds it.
    /// </summary>
    public void DoTransform()
    {
        if(m_bTransformNeeded && m_bShown)
        {
            m_sprite.Transform();
            m_bTransformNeeded = false;
        }
    }

	/// <summary>
	/// If the pending flag came from position, scale or rotation, the size helper may return early
	/// and leave the flag set for DoTransform.
	/// </summary>
	public void Show(bool bShow)
	{
        if (m_bShown == bShow)
            return;

		m_bShown = bShow;
		m_sprite.hidden = !m_bShown;

        if(m_bShown && m_bTransformNeeded)
            _UpdateSpriteSizeAndPosOffset();
	}

	public bool IsShown()
	{
		return m_bShown;
	}

	public Vector2 GetVertexPos(int index)
	{
		return m_sprite.GetMeshVertex(index);
	}

	/// <summary>
	/// Bounding box of the four mesh vertices: vertices (0,0), (10,0), (10,5) and (0,5) give a
	/// minimum of (0,0) here and a maximum of (10,5) in FindMaxPos.
	/// </summary>
	public Vector2 FindMinPos()
	{
		Vector2 posMin = GetVertexPos(0);
		for(int i = 1; i < 4; i ++)
		{
			Vector2 pos = GetVertexPos(i);
			if(posMin.x > pos.x)
				posMin.x = pos.x;
			if(posMin.y > pos.y)
				posMin.y = pos.y;
		}

		return posMin;
	}

	public Vector2 FindMaxPos()
	{
		Vector2 posMax = GetVertexPos(0);
		for(int i = 1; i < 4; i ++)
		{
			Vector2 pos = GetVertexPos(i);
			if(posMax.x < pos.x)
				posMax.x = pos.x;
			if(posMax.y < pos.y)
				posMax.y = pos.y;
		}
		
		return posMax;
	}

	public bool CheckCollision(Vector2 checkPos)
	{
		return CheckCollision(checkPos.x, checkPos.y);
	}

	/// <summary>
	/// With no final rotation, vertex 1 is taken as the minimum corner and vertex 3 as the maximum,
	/// with inclusive bounds. Otherwise the point is inside only if it lies on the same side of all
	/// four edges, judged by the sign of each edge-to-point cross product. A point exactly on an
	/// edge yields 0, which counts as the "not positive" side.
	/// </summary>
	public bool CheckCollision(float checkPosX, float checkPosY)
	{
		if(GetRotationFinal() == 0)
		{
			Vector3 vMin = m_sprite.GetMeshVertex(1);
			Vector3 vMax = m_sprite.GetMeshVertex(3);

			return checkPosX >= vMin.x && checkPosX <= vMax.x && checkPosY >= vMin.y && checkPosY <= vMax.y;
		}

		Vector3 v0 = m_sprite.GetMeshVertex(0);
		Vector3 v1 = m_sprite.GetMeshVertex(1);
		Vector3 v2 = m_sprite.GetMeshVertex(2);
		Vector3 v3 = m_sprite.GetMeshVertex(3);

		{
			Vector2 v0v1 = new Vector2(v1.x - v0.x, v1.y - v0.y);

			Vector2 v0p = new Vector2(checkPosX - v0.x, checkPosY - v0.y);
			bool bCWInner = (JTools.Cross(v0v1, v0p) > 0);

			Vector2 v1v2 = new Vector2(v2.x - v1.x, v2.y - v1.y);
			Vector2 v1p = new Vector2(checkPosX - v1.x, checkPosY - v1.y);
			bool bCWInner2 = (JTools.Cross(v1v2, v1p) > 0);
			if(bCWInner != bCWInner2)
				return false;

			Vector2 v2v3 = new Vector2(v3.x - v2.x, v3.y - v2.y);
			Vector2 v2p = new Vector2(checkPosX - v2.x, checkPosY - v2.y);
			bool bCWInner3 = (JTools.Cross(v2v3, v2p) > 0);
			if(bCWInner != bCWInner3)
				return false;

			Vector2 v3v0 = new Vector2(v0.x - v3.x, v0.y - v3.y);
			Vector2 v3p = new Vector2(checkPosX - v3.x, checkPosY - v3.y);
			bool bCWInner4 = (JTools.Cross(v3v0, v3p) > 0);
			if(bCWInner != bCWInner4)
				return false;

			return true;
		}
	}

	/// <summary>
	/// Pixel-perfect snapping truncates toward zero and adds 0.5: 12.7 becomes 12.5 and -3.2
	/// becomes -2.5. Z is always 0, and an unchanged position sets no flag.
	/// </summary>
	private void _UpdateSpritePos()
	{
		float posX = m_pos.x;
		float posY = m_pos.y;

		if(m_bPixelPerfect)
		{
			posX = (int)posX + 0.5f;
			posY = (int)posY + 0.5f;
		}

		if(m_sprite.client.transform.position.x == posX &&
		  m_sprite.client.transform.position.y == posY &&
		  m_sprite.client.transform.position.z == 0.0f)
			return;
		
		m_sprite.client.transform.position = new Vector3(posX, posY, 0.0f);

        m_bTransformNeeded = true;
	}

	/// <summary>
	/// Alignment moves the anchor from the centre to an edge: LEFT with a width of 64 adds 32, so
	/// the sprite extends right of m_pos; BOTTOM likewise adds half the height. The offset is
	/// written before SetSizeXY, and the flag is cleared once both are applied.
	/// </summary>
	private void _UpdateSpriteSizeAndPosOffset()
	{
		float posOffsetX = m_posOffset.x;
        if (m_alignH == HALIGN.LEFT)
			posOffsetX += m_size.x * 0.5f;
        else if (m_alignH == HALIGN.RIGHT)
			posOffsetX -= m_size.x * 0.5f;

		float posOffsetY = m_posOffset.y;
        if (m_alignV == VALIGN.BOTTOM)
			posOffsetY += m_size.y * 0.5f;
        else if (m_alignV == VALIGN.TOP)
			posOffsetY -= m_size.y * 0.5f;

		if(m_sprite.m_width == m_size.x &&
		   m_sprite.m_height == m_size.y &&
		   m_sprite.offset.x == posOffsetX &&
		   m_sprite.offset.y == posOffsetY &&
		   m_sprite.offset.z == 0)
			return;

		m_sprite.offset = new Vector3(posOffsetX, posOffsetY, 0);
		m_sprite.SetSizeXY(m_size.x, m_size.y);

        m_bTransformNeeded = false;
	}

	/// <summary>
	/// UV = (frame pixels + offset) / texture size: frame (64,32) with no offset on a 256x256
	/// texture gives (0.25, 0.125).
	/// </summary>
	private void _UpdateSpriteUVPos()
	{
		JIntVector2 uvFrame = (JIntVector2)m_uvFrames[m_uvFrameIndex];
		float uvPosX = (uvFrame.x + m_uvOffset.x) / m_textureSize.x;
		float uvPosY = (uvFrame.y + m_uvOffset.y) / m_textureSize.y;

        if (uvPosX == m_sprite.lowerLeftUV.x && uvPosY == m_sprite.lowerLeftUV.y)
            return;

		m_sprite.lowerLeftUV = new Vector2(uvPosX, uvPosY);
	}

	/// <summary>
	/// Z scale is kept at 1; only a real change marks a rebuild.
	/// </summary>
	private void _UpdateSpriteScale()
	{
		float scaleX = m_scale.x * m_scaleOffset.x;
		float scaleY = m_scale.y * m_scaleOffset.y;

		if(scaleX == m_sprite.client.transform.localScale.x &&
		   scaleY == m_sprite.client.transform.localScale.y)
			return;

		m_sprite.client.transform.localScale = new Vector3(scaleX, scaleY, 1.0f);

        m_bTransformNeeded = true;
	}

	private void _UpdateSpriteRotation()
	{
		// The base angle and offset are summed and normalized by JTools.NormalizeF against 0 and
		// 360 before being compared with the transform's Z angle.
		float rot = JTools.NormalizeF(m_rot + m_rotOffset, 0, 360);
		if(rot == m_sprite.client.transform.eulerAngles.z)
			return;
		
		m_sprite.client.transform.eulerAngles = new Vector3(0, 0, rot);

        m_bTransformNeeded = true;
	}

}
