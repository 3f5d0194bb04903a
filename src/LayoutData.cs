/*
 * Loads a binary layout file from the Layout folder in one constructor pass. It reads width and
 * height, then a count-prefixed list of id-keyed rects, then a count-prefixed list of id-keyed
 * image names. Each read must follow the file's field order, because every value is taken
 * sequentially from the same reader.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using ComponentEngine;

public class LayoutData
{
    public Dictionary<int, Rect> rectsDict;
    public Dictionary<int, string> imageNameDict;

    public int width, height;
    public int rectNumber, imageNumber;

    public LayoutData( string file )
    {
        ReadFile SR = new ReadFile( "Layout/" + file );

        width = SR.GetInt();
        height = SR.GetInt();

        rectNumber = SR.GetShort();
        rectsDict = new Dictionary<int, Rect>();

        // Counts are read as shorts; a repeated id later in the file overwrites the earlier entry.
        for( int i = 0; i < rectNumber; ++i )
        {
            int id = SR.GetInt();
            int left = SR.GetInt();
            int top = SR.GetInt();
            int right = SR.GetInt();
            int bottom = SR.GetInt();
            rectsDict[ id ] = new Rect( left, top, right, bottom );
        }

        imageNumber = SR.GetShort();
        imageNameDict = new Dictionary<int, string>();

        // Image names are stored by id the same way, so a duplicate id keeps only its last name.
        for( int i = 0; i < imageNumber; ++i )
        {
            int id = SR.GetInt();
            string imageName = SR.GetString();
            imageNameDict[ id ] = imageName;
        }

        SR.Close();
        SR = null;
    }
}
