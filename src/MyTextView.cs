/*
 * Lays out and draws a rich-text string with Unity's immediate-mode GUI. The constructor parses
 * inline '<Attr ...>' tags onto a stack of Attribute entries and records each visible character
 * with its attribute index. It then groups the characters into MyString segments, splitting where
 * the attribute changes and, with a fixed width, where a line fills. Draw places the segments left
 * to right from the position set by SetStartPos, which defaults to (0,0), and starts a new line
 * after each wrapped segment. Button segments use GUI.Button, and Draw returns the event id of one
 * that was clicked.
 */
using UnityEngine;
using System.Collections.Generic;

// 从txt字符数据，解析出界面
// 支持属性： Attr Color

public class MyTextView
{
	/// <summary>
	/// One visible character and the index in attrArray of the style that applies to it.
	/// </summary>
	class MyChar
	{
		public char	c;
		public int	attrId;
	};

	/// <summary>
	/// A run of characters sharing one attribute. width and height come from GUIStyle.CalcSize, and
	/// toNewLine makes Draw start the next segment on a new line.
	/// </summary>
	class MyString
	{
		public string	txt;
		public int		attrId;			// 相同的attrId的区域，会合并组成一个新的attrId
	
		public float	width;			// 字符宽度
		public float	height;			// 字符高度
		public int		type;
		public bool		toNewLine;		// 转行
		public int		iButtonEvent;
	}

	/// <summary>
	/// Style for a span of text. attrArray[0] is the base style built in the constructor, and each
	/// accepted tag appends one more.
	/// </summary>
	class Attribute
	{
		public Color	textColor;
		public int		iSize;			// 一般字号，小|一般字号，中|一般字号，大

		public TextAnchor	textAnchor;

		public FontStyle	fontStyle;

		public int			iButtonEvent;		// 按钮事件，不为空表示按钮

		public Attribute( Color defaultColor, int size )
		{
			textColor = defaultColor;
			iSize = size;

			textAnchor = TextAnchor.MiddleCenter;

			fontStyle = FontStyle.Normal;

			// -1 marks plain text; a non-negative id makes the segment a button whose click Draw
			// reports.
			iButtonEvent = -1;
		}

		public static MyTextView.Attribute Clone( MyTextView.Attribute attr )
		{
			if( attr == null )
			{
				return null;
			}

			// Copies every field, so a tag can change some options and inherit the rest from its
			// enclosing style.
			return new MyTextView.Attribute( attr.textColor, attr.iSize )
			{
				textColor = attr.textColor,
				iSize = attr.iSize,
				textAnchor = attr.textAnchor,
				fontStyle = attr.fontStyle,
				iButtonEvent = attr.iButtonEvent,
			};
		}
	}

	string content;

	bool isFixedRange;
	bool isMultiColor;

	float fWidth;
	float fHeight;
	float fRealHeight;

	float fStartY;
	float fStartX;

	bool	isFixedWidth;
	bool	isFixedHeight;

	GUIStyle	myStyle;

	// 组成字符的数据
	List<MyChar> 	charData;
	/// <summary>
	/// Segments in drawing order, filled once by DoSetString.
	/// </summary>
	List<MyString> 	stringData;

	// 属性数据
	List<Attribute>	attrArray;

	int		iFontSize;

	/// <summary>
	/// A width or height of -1 means not fixed. A free width grows to the sum of all segment
	/// widths, and a free height to the sum of line heights. A size of -1 selects
	/// CommonFont.Size28.
	/// </summary>
	public MyTextView( string text, Color color, float width = -1, float height = -1, int size = -1 )
	{
		content = text;

		InitGUIStyle( color );

		if( size == -1 )
		{
			size = CommonFont.Size28;
		}
		iFontSize = size;

		charData = new List<MyChar>();
		stringData = new List<MyString>();

		attrArray = new List<Attribute>();
		// Untagged text uses this base entry, and closing tags fall back to it.
		attrArray.Add( new Attribute( color, iFontSize ) );

		fWidth = width;
		fHeight = height;

		// A negative height is stored as 0 so an unfixed height can accumulate from zero.
		if( fHeight < 0.0f ) fHeight = 0.0f;

		isFixedRange = false;
		isFixedWidth = !( fWidth == -1.0f );
		// This tests the height argument rather than fHeight, which has already been clamped.
		isFixedHeight = !( height == -1.0f );

		// All parsing and measuring happens once here; SetStartPos later only moves the finished
		// layout.
		ComputeContent();
	}

	// -1 无按钮点击
	// >=0 有按钮点击，对应字符串的布局
	public int Draw()
	{
		if( content == null )
		{
			return -1;
		}

		int iEventId = -1;

		// isFixedRange is only ever set to false, so this layout branch runs on every call.
		if( !isFixedRange )
		{
			float fSX = fStartX;
			float fSY = fStartY;

			float lastHeight = 0.0f;

			for( int i = 0; i < stringData.Count; i++ )
			{
				// The shared style is reloaded from each segment's attribute. Only the colour is
				// restored afterwards, so size, style and anchor stay as they are until the next
				// segment overwrites them.
				Color c = myStyle.normal.textColor;
				myStyle.normal.textColor = attrArray[ stringData[ i ].attrId ].textColor;
				myStyle.fontSize = attrArray[ stringData[ i ].attrId ].iSize;
				myStyle.fontStyle = attrArray[ stringData[ i ].attrId ].fontStyle;
				myStyle.alignment = attrArray[ stringData[ i ].attrId ].textAnchor;

				if( stringData[ i ].iButtonEvent >= 0 )
				{
					if( GUI.Button( new Rect( fSX, fSY, stringData[ i ].width, stringData[ i ].height ),
						stringData[ i ].txt, myStyle ) )
					{
						// If several buttons report a click in one call, the later segment's id is
						// returned.
						iEventId = stringData[ i ].iButtonEvent;
					}
				}
				else
				{
					GUI.Label( new Rect( fSX, fSY, stringData[ i ].width, stringData[ i ].height ),
						stringData[ i ].txt, myStyle );
				}

				myStyle.normal.textColor = c;

				// Segments on a line sit side by side. The row advance uses the tallest segment
				// height recorded so far.
				fSX += stringData[ i ].width;
				if( lastHeight < stringData[ i ].height )
				{
					lastHeight = stringData[ i ].height;
				}

				if( stringData[ i ].toNewLine )
				{
					fSY += lastHeight;
					fSX = fStartX;

					if( isFixedHeight && ( fSY + lastHeight - fStartY ) > fHeight )
					{
						break;
					}
				}
			}
		}

		return iEventId;
	}

	public void SetStartPos( float x, float y )
	{
		fStartX = x;
		fStartY = y;
	}

	/// <summary>
	/// When the height was not fixed, the measured text height fRealHeight replaces fHeight.
	/// </summary>
	public Rect RealRect
	{
		get
		{
			Rect rect = new Rect( fStartX, fStartY, fWidth, fHeight );
			if( !isFixedHeight )
			{
				rect.height = fRealHeight;
			}
			return rect;
		}
	}

	public float Width
	{
		get
		{
			return fWidth;
		}
	}

	public float Height
	{
		get
		{
			return fHeight;
		}
	}

	//-------------------------------------------------------------------------
	// 内部函数
	//-------------------------------------------------------------------------
	void InitGUIStyle( Color color )
	{
		myStyle = new GUIStyle();
		myStyle.font = CommonFont.commonFont;
		myStyle.fontSize = CommonFont.Size28;
		myStyle.normal.textColor = color;
		myStyle.alignment = UnityEngine.TextAnchor.MiddleCenter;
		myStyle.fontStyle = UnityEngine.FontStyle.Normal;
	}

	/// <summary>
	/// Scans content once, turning tags into attributes and every other character into a MyChar,
	/// then builds the segments.
	/// </summary>
	void ComputeContent()
	{
		if( content != null )
		{
			// A stack of attrArray indices for nested tags. Its top is the style for each
			// character added, and the base index 0 is never popped.
			List<int> attrArray_Id = new List<int>();
			attrArray_Id.Add( 0 );

			int iLength = content.Length;

			int j = 0;

			while( j < iLength )
			{
				// A tag needs at least seven characters from '<', enough for '</Attr>'. A '<'
				// nearer the end is kept as plain text.
				if( content.Substring( j, 1 ) == "<" && ( j + 6 ) < iLength )
				{
					int iStartPos = j;

					// '<Attr ' opens a tag whose option letters run up to '>'.
					if( content[ j + 1 ] == 'A' && content[ j + 2 ] == 't' && content[ j + 3 ] == 't' && content[ j + 4 ] == 'r' &&
						content[ j + 5 ] == ' ' )
					{
						j += 6;

						// The new style starts as a clone of the enclosing one, so options a tag
						// leaves out are inherited.
						int parentId = attrArray_Id[ attrArray_Id.Count - 1 ];

						MyTextView.Attribute newAttribute = MyTextView.Attribute.Clone( attrArray[ parentId ] );

						bool isEndExp = false;
						bool isAttrChanged = false;

						// When '>' is seen, the loop's increment leaves j just past it. Handlers
						// that read ahead step j back by one so this increment lands on the first
						// unread character.
						for( ; j < iLength && !isEndExp; j++ )
						{
							switch( content[ j ] )
							{
							case '>':
								isEndExp = true;
								break;
							// A followed by a number from 1 to 9 sets the anchor. 1 to 3 are
							// Lower, 4 to 6 Middle and 7 to 9 Upper, each in the order Center,
							// Left, Right, so 'A5' gives MiddleLeft. A0 or A12 changes nothing.
							case 'A':
							case 'a':
								{
									int align = 0;
									j++;
									while( j < iLength )
									{
										if( IsDigit( content[ j ] ) )
										{
											// Digits accumulate as a decimal number: '12' gives
											// 1*10 + 2 = 12.
											align = align * 10 + content[ j ] - 48;
											j++;
										}
										else
										{
											break;
										}
									}

									if( align > 0 && align < 10 )
									{
										switch( align )
										{
										case 1:
											newAttribute.textAnchor = TextAnchor.LowerCenter;
											break;
										case 2:
											newAttribute.textAnchor = TextAnchor.LowerLeft;
											break;
										case 3:
											newAttribute.textAnchor = TextAnchor.LowerRight;
											break;
										case 4:
											newAttribute.textAnchor = TextAnchor.MiddleCenter;
											break;
										case 5:
											newAttribute.textAnchor = TextAnchor.MiddleLeft;
											break;
										case 6:
											newAttribute.textAnchor = TextAnchor.MiddleRight;
											break;
										case 7:
											newAttribute.textAnchor = TextAnchor.UpperCenter;
											break;
										case 8:
											newAttribute.textAnchor = TextAnchor.UpperLeft;
											break;
										case 9:
											newAttribute.textAnchor = TextAnchor.UpperRight;
											break;
										}

										isAttrChanged = true;
									}

									j--;

									break;
								}
							case 'B':
							case 'b':
								{
									// 加粗
									
									newAttribute.fontStyle = FontStyle.Bold;
									isAttrChanged = true;
								}
								break;
							case 'I':
							case 'i':
								{
									// 斜体
									newAttribute.fontStyle = FontStyle.Italic;
									isAttrChanged = true;
								}
								break;
							// U changes no field but still marks the tag as changed, so it pushes
							// a copy identical to its parent.
							case 'U':
							case 'u':
								{
									// 下滑线
									// 无法实现，固无相当处理 2015.09.24
									isAttrChanged = true;
								}
								break;
							// E followed by digits sets the button event id, re-parsed after each
							// digit. If int.Parse overflows, the digits already read stay set, but
							// isAttrChanged is cleared.
							case 'E':
							case 'e':
								{
									j++;
									// An E with nothing after it, or directly before '>', sets
									// nothing. j steps back so the '>' still closes the tag.
									if( j >= iLength || content[ j ] == '>' )
									{
										j--;
										break;
									}

									string strData = string.Empty;
									while( j < iLength )
									{
										if( IsDigit( content[ j ] ) )
										{
											try
											{
												isAttrChanged = true;
												strData += content[ j ];
												newAttribute.iButtonEvent = int.Parse( strData );
											}
											catch( System.Exception )
											{
												j--;
												isAttrChanged = false;
												break;
											}
											j++;
										}
										else
										{
											j--;
											break;
										}
									}
									break;
								}
							// C takes either eight hex digits RRGGBBAA or one colour letter: B
							// black, C cyan, G green, L blue, M magenta, R red, W white, Y yellow.
							// For example, 'CFF000080' gives red with alpha 128/255. B and C are
							// also hex digits, so as letters they only count when '>' follows
							// directly.
							case 'C':
							case 'c':
								{
									bool	isSuccessful = false;
									j++;
									if( j >= iLength || content[ j ] == '>' )
									{
										j--;
										break;
									}

									// HexColor
									if( ( j + 7 ) < iLength && !isSuccessful
										&& IsHex( content[ j ] ) && IsHex( content[ j + 1 ] ) && IsHex( content[ j + 2 ] ) && IsHex( content[ j + 3 ] )
										&& IsHex( content[ j + 4 ] ) && IsHex( content[ j + 5 ] ) && IsHex( content[ j + 6 ] ) && IsHex( content[ j + 7 ] ) )
									{
										string strFF = content.Substring( j, 2 );
										string strGG = content.Substring( j + 2, 2 );
										string strBB = content.Substring( j + 4, 2 );
										string strAA = content.Substring( j + 6, 2 );
									
										// Each pair maps 00 through FF onto 0 through 1; '80' is
										// 128, about 0.502.
										float fR = HexStringToInt( strFF ) / 255.0f;
										float fG = HexStringToInt( strGG ) / 255.0f;
										float fB = HexStringToInt( strBB ) / 255.0f;
										float fA = HexStringToInt( strAA ) / 255.0f;

										newAttribute.textColor = new Color( fR, fG, fB, fA );
										// j moves onto the last hex digit, and the loop's
										// increment then steps past it.
										j += 7;
										isAttrChanged = true;
										isSuccessful = true;
									}
									else
									{
										if( !IsDigit( content[ j ] ) )
										{
											switch( content[j] )
											{
											case 'B':
											case 'b':
												if( j + 1 < iLength && content[ j + 1 ] == '>' )
												{
													newAttribute.textColor = Color.black;
													isAttrChanged = true;
													isSuccessful = true;
												}
												break;
											case 'C':
											case 'c':
												if( j + 1 < iLength && content[j + 1]=='>')
												{
													newAttribute.textColor = Color.cyan;
													isAttrChanged = true;
													isSuccessful = true;
												}
												break;
											case 'G':
											case 'g':
												newAttribute.textColor = Color.green;
												isAttrChanged = true;
												isSuccessful = true;
												break;
											case 'L':
											case 'l':
												newAttribute.textColor = Color.blue;
												isAttrChanged = true;
												isSuccessful = true;
												break;
											case 'M':
											case 'm':
												newAttribute.textColor = Color.magenta;
												isAttrChanged = true;
												isSuccessful = true;
												break;
											case 'R':
											case 'r':
												newAttribute.textColor = Color.red;
												isAttrChanged = true;
												isSuccessful = true;
												break;
											case 'W':
											case 'w':
												newAttribute.textColor = Color.white;
												isAttrChanged = true;
												isSuccessful = true;
												break;
											case 'Y':
											case 'y':
												newAttribute.textColor = Color.yellow;
												isAttrChanged = true;
												isSuccessful = true;
												break;
											default:
												break;
											}
										}
									}
									break;
								}
							// S followed by digits sets the font size. A bare S or S0 leaves the
							// size unchanged.
							case 'S':
							case 's':
								{
									int iValue = 0;
									j++;
									while( j < iLength )
									{
										if( IsDigit( content[ j ] ) )
										{
											iValue = iValue * 10 + content[ j ] - 48;
											j++;
										}
										else
										{
											break;
										}
									}

									if( iValue != 0 )
									{
										newAttribute.iSize = iValue;
										isAttrChanged = true;
									}

									j--;

									break;
								}
							}
						}

						// A closed tag with at least one accepted option pushes its style onto the
						// stack.
						if( isEndExp )
						{
							if( isAttrChanged )
							{
								attrArray_Id.Add( attrArray.Count );

								attrArray.Add( newAttribute );

								newAttribute = null;
								isAttrChanged = false;
							}
							else
							{
								// A closed tag with no accepted option is shown as literal text,
								// from '<' through '>' inclusive, in the enclosing style.
								for( int iSkip = iStartPos; iSkip < j; iSkip++ )
								{
									DoSetChar( content[ iSkip ], attrArray_Id[ attrArray_Id.Count - 1 ] );
								}
							}
						}
						else
						{
							// An unterminated tag has already run j to the end, so everything from
							// '<Attr ' onward is discarded.
							newAttribute = null;
						}

						continue;
					}
					else if( content[ j + 1 ] == '/' &&
						content[ j + 2 ] == 'A' && content[ j + 3 ] == 't' && content[ j + 4 ] == 't' && content[ j + 5 ] == 'r' &&
						content[ j + 6 ] == '>' )
					{
						j += 7;

						// Each closing tag pops one level. Surplus closing tags are consumed
						// without effect because the base entry stays.
						if( attrArray_Id.Count > 1 )
						{
							attrArray_Id.RemoveAt( attrArray_Id.Count - 1 );
						}

						continue;
					}
				}

				DoSetChar( content[ j ], attrArray_Id[ attrArray_Id.Count - 1 ] );
				j++;
			}

			attrArray_Id = null;
		}

		// This also runs for null content and returns at once, since charData is empty.
		DoSetString();
	}

	void DoSetChar( char _c, int _aAttrId )
	{
		// Control characters below 32 are dropped, except '\n', which is kept as an ordinary
		// character.
		if( _c < 32 && _c != '\n' )
		{
			return;
		}

		MyChar c = new MyChar();
		c.c = _c;
		c.attrId = _aAttrId;

		charData.Add( c );
	}

	/// <summary>
	/// str gathers characters while each new one shares the previous one's attribute. Its measured
	/// width plus the width already placed on the line decides wrapping, and segments are emitted
	/// into stringData as runs close.
	/// </summary>
	void DoSetString()
	{
		if( charData.Count <= 0 )
		{
			return;
		}

		string str = string.Empty + charData[ 0 ].c;

		int iCharDataStrPos = 0;
		GUIStyle gs = new GUIStyle();
		gs.font = CommonFont.commonFont;

		float currCharDataWidth = 0.0f;
		float currHeight = 0.0f;
		float currWidth = 0.0f;

		Vector2 realSize = new Vector2();

		// Each pass measures str, which holds the characters up to i-1, before deciding whether
		// character i joins it.
		for( int i = 1; i < charData.Count; i++ )
		{
			int iAttr = charData[ i - 1 ].attrId;
			gs.fontSize = attrArray[ iAttr ].iSize;
			gs.alignment = attrArray[ iAttr ].textAnchor;
			gs.fontStyle = attrArray[ iAttr ].fontStyle;

			realSize = gs.CalcSize( new GUIContent( str ) );
			currWidth = currCharDataWidth + realSize.x;

			// With a fixed width, reaching fWidth ends the line. With fWidth 200, 150 already
			// placed and str measuring 60, 210 >= 200, so the line wraps.
			bool isNewLine = isFixedWidth && currWidth >= fWidth;

			if( charData[ i ].attrId != charData[ i - 1 ].attrId || isNewLine ) // 2个字符不同颜色时，截断
			{
				// An overshooting run gives its last character back by decrementing i, so that
				// character starts the next line. A run of one character is kept even if it is too
				// wide.
				if( currWidth > fWidth && isFixedWidth && str.Length > 1 )
				{
					i--;
					str = str.Substring( 0, str.Length - 1 );
					realSize = gs.CalcSize( new GUIContent( str ) );
				}

				// 产生新的字符的属性
				iCharDataStrPos = i;
				MyString ms = new MyString();
				ms.txt = str;
				// The segment takes the attribute of character i-1, which all of its characters
				// share.
				ms.attrId = iAttr;
				ms.width = realSize.x;
				ms.height = realSize.y;
				ms.iButtonEvent = attrArray[ iAttr ].iButtonEvent;

				if( currHeight < ms.height )
				{
					currHeight = ms.height;
				}

				// A wrapped segment ends its line: the running line width resets and the line's
				// tallest height is added to fRealHeight.
				if( isNewLine )
				{
					ms.toNewLine = true;

					currCharDataWidth = 0.0f;
					currWidth = 0.0f;

					fRealHeight += currHeight;
				}
				else
				{
					currCharDataWidth += ms.width;
				}

				// Without a fixed width nothing wraps, so fWidth becomes the width of the whole
				// text on one line.
				if( !isFixedWidth )
				{
					fWidth += ms.width;
				}

				if( !isFixedHeight && isNewLine )
				{
					fHeight += currHeight;
					currHeight = 0.0f;
				}

				stringData.Add( ms );

				// The character that broke the run starts the next one.
				str = string.Empty + charData[ i ].c;
			}
			else
			{
				str += charData[ i ].c;
			}
		}

		// Adds the leftover text as a final segment.
		if( str.Length > 0 )
		{
			MyString ms = new MyString();
			ms.txt = str;
			ms.attrId = charData[ charData.Count - 1 ].attrId;

			gs.fontSize = attrArray[ ms.attrId ].iSize;
			gs.alignment = attrArray[ ms.attrId ].textAnchor;
			gs.fontStyle = attrArray[ ms.attrId ].fontStyle;

			ms.iButtonEvent = attrArray[ ms.attrId ].iButtonEvent;
			Vector2 size = gs.CalcSize( new GUIContent( ms.txt ) );
			ms.width = size.x;
			ms.height = size.y;

			if( currHeight < ms.height )
			{
				currHeight = ms.height;
			}

			// The last line's height is added to both height totals.
			fHeight += currHeight;
			fRealHeight += currHeight;
			if( !isFixedWidth )
			{
				fWidth += ms.width;
			}

			stringData.Add( ms );
		}

		// charData is only needed for layout and is emptied once the segments exist.
		charData.Clear();
	}

	bool IsDigit( char c )
	{
		if( c >= '0' && c <= '9' )
		{
			return true;
		}

		return false;
	}

	bool IsHex( char c )
	{
		if( c >= 'A' && c <= 'F' )
		{
			return true;
		}
		
		if( c >= 'a' && c <= 'f' )
		{
			return true;
		}

		return IsDigit( c );
	}
	
	/// <summary>
	/// Reads the digits from the right, multiplying each by a growing power of 16: '8F' gives 15*1
	/// + 8*16 = 143. A non-hex character returns -1, but the IsHex checks before each call rule
	/// that out.
	/// </summary>
	int HexStringToInt( string hexString )
	{
		int iValue = 0;
		int iMultiply = 1;

		hexString = hexString.ToUpper();
		char[] tempCharArray = hexString.ToCharArray( 0, hexString.Length );
		for( int i = hexString.Length - 1; i >= 0; i-- )
		{
			int iCharValue = 0;
			if( tempCharArray[ i ] >= '0' && tempCharArray[ i ] <= '9' )
			{
				iCharValue = tempCharArray[ i ] - 48;
			}
			else if( tempCharArray[ i ] >= 'A' && tempCharArray[ i ] <= 'F' )
			{
				iCharValue = tempCharArray[ i ] - 65 + 10;
			}
			else
			{
				return -1;
			}
			
			iValue += iCharValue * iMultiply;
			iMultiply = iMultiply * 16;
		}

		return iValue;
	}
};
