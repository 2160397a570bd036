/*
 * Describes how a surface is filled, as one of five kinds chosen by m_nType: a solid color held in
 * the material's diffuse color, a two-color gradient, an image from a file name or a bitmap, a
 * two-color hatch pattern, or an advanced gradient. The Set…NH methods switch kinds, while GetKey
 * and Equals compare only the fields that matter for the current kind. GetFillType turns the
 * settings into a FillType, which the brush methods use once and dispose. Mapping, bitmap,
 * advanced gradient and filters are the per-instance reference fields, and InitFromFillEffect
 * clones them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.GraphicsCore.SVG;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	[ClassInterface(  ClassInterfaceType.AutoDual )]
	[Serializable  ( )]
	public class FillEffectBase : ICloneable, IRebindable
	{
		#region Public Member Data
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Material                m_Material;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public FillEffectMapping       m_Mapping;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public HatchStyle              m_nHatchStyle;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public GradientStyle           m_nGradientStyle;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public GradientVariant         m_nGradientVariant;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public string                  m_sImageFileName;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Color                   m_Color1;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Color                   m_Color2;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public AdvancedGradientFill    m_AdvancedGradient;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Bitmap                  m_Bitmap;
		/// <summary>
		/// Selects which other fields are meaningful: Color reads the diffuse color, Gradient and
		/// Pattern read m_Color1 and m_Color2, Image reads the file name or m_Bitmap plus diffuse
		/// alpha, and AdvancedGradient reads m_AdvancedGradient.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public FillEffectType          m_nType;
		[EditorBrowsable( EditorBrowsableState.Never )]
		public ImageFiltersCollection  m_ImageFiltersCollection;
		/// <summary>
		/// Each method here that changes the fill sets this back to 0, and as a NonSerialized field
		/// it also reads 0 after deserialization.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )] [NonSerialized()]
		public long                    m_nFastKey;	// for optimization purpose only
		#endregion Public Member Data
		
		#region Constructor
		public FillEffectBase()
		{
			m_nFastKey = 0;
			Init();
		}

		public FillEffectBase(System.Drawing.Color color)
		{
			m_nFastKey = 0;
			Init();
			// Channels are scaled from 0–255 to 0–1, e.g. (255, 128, 0, 255) becomes (1, 0.502, 0,
			// 1); the type stays Color as set by Init.
			m_Material.SetAmbientDiffuse(color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, color.A / 255.0f);
		}
		#endregion Constructor
		
		#region ICloneable implementation
		public virtual object Clone()
		{
			ReflectorReplicator replicator = new ReflectorReplicator();

			return(replicator.Replicate(this));
		}
		#endregion

		#region IRebindable implementation
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void UpdateBackpointers(IRebindableParent parent)
		{}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void ClearBackpointers()
		{}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void CreateNonSerializedObjects()
		{}
		
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual IRebindableParent GetParent()
		{
			return(null);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void SetParent(IRebindableParent parent)
		{}
		#endregion IRebindable implementation

		#region Public Methods
		/// <summary>
		/// A null source leaves this object unchanged; m_Material is assigned directly, while
		/// mapping, advanced gradient, bitmap and filters are cloned.
		/// </summary>
		public void InitFromFillEffect(FillEffectBase fillEffect)
		{
			if(fillEffect == null)
				return;

			m_nFastKey = 0;
			m_Material = fillEffect.m_Material;
			m_Mapping = (FillEffectMapping)fillEffect.m_Mapping.Clone();
			m_nHatchStyle = fillEffect.m_nHatchStyle;
			m_nGradientStyle = fillEffect.m_nGradientStyle;
			m_nGradientVariant = fillEffect.m_nGradientVariant;
			m_sImageFileName = fillEffect.m_sImageFileName;
			m_Color1 = fillEffect.m_Color1;
			m_Color2 = fillEffect.m_Color2;
			if(fillEffect.m_AdvancedGradient != null)
				m_AdvancedGradient = (AdvancedGradientFill)fillEffect.m_AdvancedGradient.Clone();
			else
				m_AdvancedGradient = null;

			// clean up local bitmap
			if(m_Bitmap != null)
			{
				// The bitmap this object already holds is disposed before being replaced, so no
				// earlier reference to it should still be in use.
				m_Bitmap.Dispose();
				m_Bitmap = null;
			}

			// clone given bitmap
			if(fillEffect.m_Bitmap != null)
				m_Bitmap = (Bitmap)fillEffect.m_Bitmap.Clone();

			//clone filters
			if(fillEffect.m_ImageFiltersCollection != null)
				m_ImageFiltersCollection = (ImageFiltersCollection)fillEffect.m_ImageFiltersCollection.Clone();
			else
				m_ImageFiltersCollection = null;

			m_nType = fillEffect.m_nType;
		}
		
		public bool IsTransparent()
		{
			// For Image only the diffuse alpha is checked, so a bitmap with transparent pixels
			// still reports false.
			switch (m_nType)
			{
				case FillEffectType.Color:
				case FillEffectType.Image:
					if (this.m_Material.Diffuse.A < 1.0f)
					{
						return true;
					}
					break;
				case FillEffectType.Gradient:
				case FillEffectType.Pattern:
					if (this.m_Color1.A < 255 || this.m_Color2.A < 255)
					{
						return true;
					}
					break;
				case FillEffectType.AdvancedGradient:
					// A missing advanced gradient counts as opaque; otherwise the background and
					// each point color are checked.
					if (m_AdvancedGradient == null)
						return false;
					if(m_AdvancedGradient.BackgroundColor.A < 255)
						return true;
					AdvancedGradientPointArray points = m_AdvancedGradient.Points;
					int nCount = points.Count;
					for(int i = 0;i<nCount;i++)
					{
						if(((AdvancedGradientPoint)points[i]).m_Color.A < 255)
							return true;
					}
					break;
			}
			return false;
		}
		
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void SetSolidColorNH(Color color)
		{
			m_nType = FillEffectType.Color;
			m_Material.SetAmbientDiffuse(color.R / 255.0f, color.G / 255.0f, color.B / 255.0f, color.A / 255.0f);
			// Specular, emissive and shininess go back to Init's defaults; colors, mapping and
			// bitmap are left as they are.
			m_Material.SetSpecular(1.0f, 1.0f, 1.0f, 1.0f);
			m_Material.SetEmissive(0.0f, 0.0f, 0.0f, 1.0f);
			m_Material.Shininess = 30.0f;
			m_nFastKey = 0;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void SetGradientNH(GradientStyle gradientStyle, GradientVariant gradientVariant, Color beginColor, Color endColor)
		{
			m_nType = FillEffectType.Gradient;
			m_nGradientStyle = gradientStyle;
			m_nGradientVariant = gradientVariant;
			m_Color1 = beginColor;
			m_Color2 = endColor;
			// The default mapping (RelativeToObject, Stretched) means GetKey(true) adds only a
			// false flag for this gradient.
			m_Mapping = new FillEffectMapping();
			m_Material.SetAmbientDiffuse(1.0f, 1.0f, 1.0f, 1.0f);
			m_nFastKey = 0;
		}
		
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void SetImageNH(string imageFileName)
		{
			m_nType = FillEffectType.Image;
			m_sImageFileName = imageFileName;
			m_Mapping = new FillEffectMapping();
			// m_Bitmap is cleared without being disposed, so GetFillType, GetKey and Equals take
			// the file name path; opaque white diffuse makes GetFillType pass alpha 255.
			m_Bitmap = null;
			m_Material.SetAmbientDiffuse(1.0f, 1.0f, 1.0f, 1.0f);
			m_nFastKey = 0;
		}
		
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void SetPatternNH (HatchStyle hatchStyle, Color beginColor, Color endColor)
		{
			m_nType = FillEffectType.Pattern;
			m_nHatchStyle = hatchStyle;
			m_Color1 = beginColor;
			m_Color2 = endColor;
			m_Mapping = new FillEffectMapping();
			// Tiled layout makes NeedsBorderColor false and keeps the diffuse color out of GetKey
			// and Equals.
			m_Mapping.MapLayout = MapLayout.Tiled;
			m_Material.SetAmbientDiffuse(1.0f, 1.0f, 1.0f, 1.0f);
			m_nFastKey = 0;
		}
		
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Color GetColor()
		{
			return (m_Material.Diffuse.Color);
		}
		#endregion Public Methods		

		#region Private/Protected Methods
		/// <summary>
		/// The defaults are a Color fill of opaque white with a stretched mapping, no bitmap and no
		/// advanced gradient; m_ImageFiltersCollection is not assigned here.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected void Init()
		{
			m_Bitmap = null;
			m_AdvancedGradient = null;
			m_Mapping = new FillEffectMapping();
			m_nType = FillEffectType.Color;
			m_Material = new Material();
			m_Material.SetAmbientDiffuse(1, 1, 1, 1);
			m_Material.SetSpecular(1, 1, 1, 1);
			m_Material.SetEmissive(0, 0, 0, 1);
			m_Material.Shininess = 30;
			m_Color1 = Color.White;
			m_Color2 = Color.Black;
			m_sImageFileName = "";
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool HasImageFilters()
		{
			if(m_ImageFiltersCollection != null &&
				m_ImageFiltersCollection.Count > 0)
				return(true);

			return(false);
		}

		public Brush GetTextureBrush(Size size)
		{
			FillType fillType = this.GetFillType();
			// The caller owns the returned brush; the FillType is disposed right away, which for
			// AdvancedGradient is the stored m_AdvancedGradient itself.
			Brush brush = fillType.GetTextureBrush(size);
			fillType.Dispose();

			return(brush);
		}

		public Brush GetNativeBrush(Size size)
		{
			FillType fillType = this.GetFillType();
			Brush brush = fillType.GetNativeBrush(size);
			fillType.Dispose();

			return(brush);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool NeedsBorderColor()
		{
			// Needs NotTiled mode as well, while GetKey and Equals decide border color from the
			// layout alone.
			return((this.m_Mapping.m_nMapMode == MapMode.NotTiled) &&
				   this.m_Mapping.m_nMapLayout != MapLayout.Tiled &&
				   this.m_Mapping.m_nMapLayout != MapLayout.Stretched);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public string GetKey(bool bAddTextureBorderInfo)
		{
			KeyCreator kc = new KeyCreator(0);
			FillEffectType nType = m_nType;

			// Each kind writes its own letter first, so different kinds with similar data cannot
			// produce the same key.
			switch(nType)
			{
				case FillEffectType.Color:
				{
					kc.AddString("C");
					kc.AddColor(m_Material.Diffuse.Color);
					break;
				}
				case FillEffectType.Gradient:
				{
					kc.AddString("G");
					kc.AddInt((int)m_nGradientStyle);
					kc.AddInt((int)m_nGradientVariant);
					kc.AddColor(m_Color1);
					kc.AddColor(m_Color2);
					break;
				}
				case FillEffectType.Image:
				{
					kc.AddString("I");
					// When a bitmap is set, use a GUID instead of the file name.
					if(m_Bitmap == null)
						kc.AddString(m_sImageFileName);
					else
						kc.AddString(Guid.NewGuid().ToString());

					kc.AddByte((byte)(m_Material.Diffuse.A * 255));
					break;
				}
				case FillEffectType.Pattern:
				{
					kc.AddString("P");
					kc.AddInt((int)m_nHatchStyle);
					kc.AddColor(m_Color1);
					kc.AddColor(m_Color2);
					break;
				}
				case FillEffectType.AdvancedGradient:
				{
					// A missing advanced gradient is created here, so asking for a key can change
					// the object.
					if(m_AdvancedGradient == null)
						m_AdvancedGradient = new AdvancedGradientFill();
					kc.AddString("A");
					kc.AddColor(m_AdvancedGradient.BackgroundColor);
					foreach(AdvancedGradientPoint point in m_AdvancedGradient.Points)
						kc.AddKey(point.GetKey());
					break;
				}
			}

			// record whether the effect itself supports a border color
			if (bAddTextureBorderInfo && m_nType != FillEffectType.Color)
			{
				if (m_Mapping.MapLayout == MapLayout.Tiled ||
					m_Mapping.MapLayout == MapLayout.Stretched)
				{
					// A false flag marks Tiled or Stretched layouts; any other layout adds a true
					// flag followed by the diffuse color used as the border.
					kc.AddBool(false);
				}
				else
				{
					kc.AddBool(true);
					kc.AddColor(m_Material.Diffuse.Color);
				}
			}

			return (kc.GetKeyString());
		}
		
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool Equals(FillEffectBase fe)
		{
			if(fe == null && this == null)
				return(true);

			// A null argument is never equal; the kinds must match before any fields are compared.
			if(fe == null)
				return(false);

			bool bRet = false;
			if(this.m_nType != fe.m_nType)
				return(false);
				
			// compare specific members
			switch(m_nType)
			{
				case FillEffectType.Color:
					bRet = m_Material.Diffuse.Color == fe.GetColor();
					break;
				case FillEffectType.Gradient:
					bRet = (m_nGradientStyle    == fe.m_nGradientStyle    &&
							m_nGradientVariant  == fe.m_nGradientVariant  &&
							m_Color1             == fe.m_Color1            &&
							m_Color2             == fe.m_Color2);
					break;
				case FillEffectType.Image:
					// Image fills holding any bitmap are never equal, not even to themselves.
					if(this.m_Bitmap == null && fe.m_Bitmap == null)
						bRet = m_sImageFileName == fe.m_sImageFileName && this.GetColor().A == fe.GetColor().A;
					else
						bRet = false;
					break;
				case FillEffectType.Pattern:
					bRet = (m_nHatchStyle == fe.m_nHatchStyle &&
							m_Color1       == fe.m_Color1       &&
							m_Color2       == fe.m_Color2);
					break;
				case FillEffectType.AdvancedGradient:
					if(m_AdvancedGradient != null && fe.m_AdvancedGradient != null)
					{
						bRet = (this.m_AdvancedGradient.Equals(fe.m_AdvancedGradient));
					}
					else
						bRet = (m_AdvancedGradient == fe.m_AdvancedGradient);
					break;
			}

			// compare mapping only for materials that can be mapped
			if(m_nType != FillEffectType.Color)
			{
				bRet = bRet && this.m_Mapping.Equals(fe.m_Mapping);

				if(bRet)
				{
					// if the effect has a border color, then they must be equal
					if(this.m_Mapping.MapLayout != MapLayout.Tiled &&
						this.m_Mapping.MapLayout != MapLayout.Stretched)
					{
						// For layouts other than Tiled and Stretched, the diffuse color acts as a
						// border color and must match too.
						bRet = (this.GetColor() == fe.GetColor());
					}
				}
			}
			
			if(bRet)
			{
				// Both sides must agree on having filters; a non-null collection is then compared
				// even when empty.
				if(HasImageFilters() == fe.HasImageFilters())
				{
					// compare filters if they are present
					if(m_ImageFiltersCollection != null)
						bRet = m_ImageFiltersCollection.Equals(fe.m_ImageFiltersCollection);
				}
				else
				{
					bRet = false;
				}
			}

			return(bRet);
		}
		
		[EditorBrowsable( EditorBrowsableState.Never )]
		public FillType GetFillType()
		{
			FillType fTyp = null;
			
			switch(m_nType)
			{
				case FillEffectType.Color:
					// Each case builds a new FillType except AdvancedGradient, which returns the
					// stored instance and creates one when it is null; an unknown type gives null.
					fTyp = new ColorFill(m_Material.Diffuse.Color);
					break;
				case FillEffectType.Gradient:
					fTyp = new GradientFill(m_nGradientStyle, m_nGradientVariant,
											m_Color1, m_Color2);
					break;
				case FillEffectType.Image:
					if(m_Bitmap == null)
						fTyp = new ImageFill(m_sImageFileName, true, (byte)(m_Material.Diffuse.A * 255));
					else
						fTyp = new ImageFill(m_Bitmap, false, 255);
					break;
				case FillEffectType.Pattern:
					fTyp = new PatternFill(m_nHatchStyle, m_Color1, m_Color2);
					break;
				case FillEffectType.AdvancedGradient:
					if(m_AdvancedGradient == null)
						m_AdvancedGradient = new AdvancedGradientFill();
					fTyp = m_AdvancedGradient;
					break;
			}

			return(fTyp);
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void OnReleaseAdvancedGradientSharedObject()
		{
			// Only an advanced gradient fill has its fast key cleared; other kinds are left
			// untouched.
			if(this.m_nType == FillEffectType.AdvancedGradient)
				this.m_nFastKey = 0;
		}
		#endregion Private/Protected Methods
	}
}
