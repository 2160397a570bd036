namespace Xceed.Chart.GraphicsCore
{
  using System;
  using System.ComponentModel;
  using System.Runtime.Serialization;
  
  using Xceed.Chart.GraphicsCore;
  
  /// <summary>
  /// The Material Structure stores the lighting characteristics of the materials used to render an object. 
  /// It describes the color and reflective properties of the surface when it is lit through the specified light model.
  /// </summary>
	[Serializable()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct Material : ISerializable
	{
    /// <summary>
     /// Defines the material's ambient contribution.
     /// </summary>
		public InternalColor Ambient;
    /// <summary>
    /// Defines the material's diffuse contribution.
     /// </summary>
		public InternalColor Diffuse;
    /// <summary>
     /// Defines the material's specular contribution.
     /// </summary>
		public InternalColor Specular;
    /// <summary>
     /// Defines the material's emissive contribution.
     /// </summary>
		public InternalColor Emissive;
    /// <summary>
     /// Defines the material's specular exponent.
     /// </summary>
		public float m_fShininess;//specular exponent
		
		/// <summary>
		/// Called by the formatter on deserialization. Every key read here must have been written
		/// by GetObjectData, or GetSingle throws. The value is stored unchecked, so a stored
		/// shininess outside 0 to 128 is not clamped.
		/// </summary>
		public Material( SerializationInfo info, StreamingContext context )
		{
			// A struct constructor must fully assign the struct before setting members of its
			// fields. This zeroes everything first so the per-channel writes below compile.
			this = new Material();

			Ambient.R = info.GetSingle( "aR" );
			Ambient.G = info.GetSingle( "aG" );
			Ambient.B = info.GetSingle( "aB" );
			Ambient.A = info.GetSingle( "aA" );
			
			Diffuse.R = info.GetSingle( "dR" );
			Diffuse.G = info.GetSingle( "dG" );
			Diffuse.B = info.GetSingle( "dB" );
			Diffuse.A = info.GetSingle( "dA" );
			
			Specular.R = info.GetSingle( "sR" );
			Specular.G = info.GetSingle( "sG" );
			Specular.B = info.GetSingle( "sB" );
			Specular.A = info.GetSingle( "sA" );
			
			Emissive.R = info.GetSingle( "eR" );
			Emissive.G = info.GetSingle( "eG" );
			Emissive.B = info.GetSingle( "eB" );
			Emissive.A = info.GetSingle( "eA" );
			
			m_fShininess = info.GetSingle( "sh" );
		}
		
		/// <summary>
		/// Key names and types here must stay in step with the deserializing constructor. Renaming
		/// a key breaks reading of previously saved data.
		/// </summary>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "aR" , Ambient.R );
			info.AddValue( "aG" , Ambient.G );
			info.AddValue( "aB" , Ambient.B );
			info.AddValue( "aA" , Ambient.A );
						
			info.AddValue( "dR" , Diffuse.R );
			info.AddValue( "dG" , Diffuse.G );
			info.AddValue( "dB" , Diffuse.B );
			info.AddValue( "dA" , Diffuse.A );
			
			info.AddValue( "sR" , Specular.R );
			info.AddValue( "sG" , Specular.G );
			info.AddValue( "sB" , Specular.B );
			info.AddValue( "sA" , Specular.A );
			
			info.AddValue( "eR" , Emissive.R );
			info.AddValue( "eG" , Emissive.G );
			info.AddValue( "eB" , Emissive.B );
			info.AddValue( "eA" , Emissive.A );
			
			info.AddValue( "sh" , m_fShininess );
		}
		
    /// <summary>
    /// Sets the ambient and diffuse material properties
    /// </summary>
    public void SetAmbientDiffuse( float r , float g , float b , float a )
		{
			// Both colors get identical values. Like the other setters, this mutates the struct in
			// place, so calling it on a copy leaves the original unchanged.
			Ambient.R = Diffuse.R = r;
			Ambient.G = Diffuse.G = g;
			Ambient.B = Diffuse.B = b;
			Ambient.A = Diffuse.A = a;
		}
		
		public void SetAmbient( float r , float g , float b , float a )
		{
			Ambient.R = r;
			Ambient.G = g;
			Ambient.B = b;
			Ambient.A = a;
		}
		
		public void SetDiffuse( float r , float g , float b , float a )
		{
			Diffuse.R = r;
			Diffuse.G = g;
			Diffuse.B = b;
			Diffuse.A = a;
		}
		
		public void SetSpecular( float r , float g , float b , float a )
		{
			Specular.R = r;
			Specular.G = g;
			Specular.B = b;
			Specular.A = a;
		}
		
		public void SetEmissive( float r , float g , float b , float a )
		{
			Emissive.R = r;
			Emissive.G = g;
			Emissive.B = b;
			Emissive.A = a;
		}
		
    /// <summary>
    /// Gets and sets the shininess of the material. This property is a value between 0.0 and 128.0
    /// </summary>
		public float Shininess
		{
			get
			{
				return( m_fShininess );
			}
			// Clamps, e.g. 200 becomes 128 and -5 becomes 0. NaN fails both comparisons and is
			// stored as is. Writing m_fShininess directly skips this.
			set
			{
				// Let's make sure that the shininess param is between 0 and 128
				if( value > 128.0f )
					m_fShininess = 128.0f;
				else if( value < 0.0f )
					m_fShininess = 0.0f;
				else
					m_fShininess = value;
			}
		}
		
    /// <summary>
    /// Checks to see if the material is transparent, based on the diffuse alpha value.
    /// </summary>
		public bool IsTransparent()
		{
			// Only diffuse alpha counts. Ambient, specular and emissive alpha are ignored, and NaN
			// reports false.
			return( Diffuse.A < 1.0f );
		}
	}
	
}
