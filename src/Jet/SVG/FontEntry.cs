/*
 * Holds one glyph's metrics and where its image sits inside a font bitmap. Prepare records the
 * character code with its font and bitmap indices, Set fills the sizes and offsets and turns pixel
 * rectangles into normalized texture coordinates, and SetDuplicate copies another entry's glyph
 * data under a new character and offset. GetValue packs the character and font index into one
 * integer key.
 */
namespace Jet.SVG
{
	public class FontEntry
	{
		private int	m_Char;
		private short	m_Width;
		private short	m_Height;
		private short	m_OffsetX;
		private short	m_OffsetY;
		private short	m_SizeX;
		private short	m_SizeY;
		private short	m_FontIndex;
		private short	m_BitmapIndex;
		/// <summary>
		/// A value of -1 means the coordinate was never computed; Set leaves U/DU or V/DV at -1
		/// when the bitmap width or height is not positive.
		/// </summary>
		private float	m_U = -1;
		private float	m_V = -1;
		private float	m_DU = -1;
		private float	m_DV = -1;

		public FontEntry()
		{
		}
		public void	Prepare( int c, int fontIndex, int bitmapIndex )
		{
			m_Char = c;
			m_FontIndex = (short) fontIndex;
			m_BitmapIndex = (short) bitmapIndex;
		}
		public void	Set( int w, int h, int ox, int oy, int bx, int by, int bw, int bh, int sx, int sy, int bitmapWidth, int bitmapHeight )
		{
			m_Width = (short) w;
			m_Height = (short) h;
			m_OffsetX = (short) ox;
			m_OffsetY = (short) oy;
			m_SizeX = (short) sx;
			m_SizeY = (short) sy;
			// Divides pixel positions by the bitmap size: bx=64, bw=15 on a 256-wide bitmap gives
			// U=0.25 and DU=15.5/256, about 0.0605, the extra half pixel widening the span.
			if (bitmapWidth > 0) {
				m_U = (float) bx / bitmapWidth;
				m_DU = (bw + 0.5f) / bitmapWidth;
			}
			if (bitmapHeight > 0) {
				m_V = (float) by / bitmapHeight;
				m_DV = (bh + 0.5f) / bitmapHeight;
			}
		}
		/// <summary>
		/// Shares the source glyph's size and texture coordinates but takes a new character and its
		/// own offsets.
		/// </summary>
		public void	SetDuplicate( FontEntry fe, int c, int ox, int oy )
		{
			m_Width = fe.m_Width;
			m_Height = fe.m_Height;
			m_SizeX = fe.m_SizeX;
			m_SizeY = fe.m_SizeY;
			m_FontIndex = fe.m_FontIndex;
			m_BitmapIndex = fe.m_BitmapIndex;
			m_U = fe.m_U;
			m_V = fe.m_V;
			m_DU = fe.m_DU;
			m_DV = fe.m_DV;
			m_Char = c;
			m_OffsetX = (short) ox;
			m_OffsetY = (short) oy;
		}
		
		public short	GetChar()			{ return ((short) m_Char);	}
		public int		GetFontIndex()		{ return (m_FontIndex);		}
		public int		GetWidth()			{ return (m_Width);			}
		public int		GetHeight()			{ return (m_Height);		}
		public int		GetOffsetX()		{ return (m_OffsetX);		}
		public int		GetOffsetY()		{ return (m_OffsetY);		}
		public int		GetSizeX()			{ return (m_SizeX);			}
		public int		GetSizeY()			{ return (m_SizeY);			}
		public int		GetBitmapIndex()	{ return (m_BitmapIndex);	}
		public float	GetU()				{ return (m_U);	}
		public float	GetV()				{ return (m_V);	}
		public float	GetDU()				{ return (m_DU);	}
		public float	GetDV()				{ return (m_DV);	}
		
		static public int	GetValue( int c, int fontIndex )
		{
			// Puts the character in the upper 16 bits and the font index plus one, kept to its low
			// four bits, in the lowest bits: c=65 with font 0 gives 4259840+1=4259841.
			return ((c << 16) + ((fontIndex + 1) & 0xF));
		}
		
		public int	GetValue()
		{
			return GetValue( GetChar(), GetFontIndex() );
		}
	}
}
