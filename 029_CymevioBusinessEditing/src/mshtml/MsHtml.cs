/*
 * Declares minimal COM interop views of the browser's HTML document, element and collection
 * interfaces, so the controls can read the loaded page. Each interface carries its COM GUID and,
 * through TypeIdentifier, takes part in type equivalence with the interface of the same GUID; this
 * lets WebBrowser.Document be cast to IHTMLDocument3. Only a few members are declared. The
 * _VtblGap methods reserve the skipped slots so that each declared member sits at its true vtable
 * position, and removing or reordering any member would send calls to the wrong native method.
 * Strings are marshalled as BSTR and elements as COM interfaces.
 */
namespace mshtml
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier, ComImport]
    public interface IHTMLDocument3
    {
        // Holds the 3 vtable slots before documentElement, releaseCapture through createTextNode.
        void _VtblGap1_3();
        /// <summary>
        /// Root element of the page; the controls read its outerHTML to pass the current markup on.
        /// </summary>
        [DispId(1075)]
        IHTMLElement documentElement { [DispId(1075), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        // Holds the 36 vtable slots after documentElement, uniqueID through getElementById.
        void _VtblGap2_36();
        /// <summary>
        /// Returns the collection of elements with the given tag name, such as "input" or "select".
        /// </summary>
        [DispId(1087), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        IHTMLElementCollection getElementsByTagName([In, MarshalAs(UnmanagedType.BStr)] string v);
    }

    //IHTMLDocument2
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119"), ComImport, TypeIdentifier]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        // Holds the 63 vtable slots before execCommand, Script through queryCommandValue.
        void _VtblGap1_63();
        /// <summary>
        /// Runs a named command on the document; showUI defaults to false and value is passed as a
        /// VARIANT.
        /// </summary>
        [DispId(1065), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool execCommand([In, MarshalAs(UnmanagedType.BStr)] string cmdID, [Optional, In, DefaultParameterValue(false)] bool showUI
            , [Optional, 
            In, 
            MarshalAs(UnmanagedType.Struct)] 
            object value);



    }

    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier, ComImport]
    public interface IHTMLElement
    {
        // Holds the vtable slot of setAttribute.
        void _VtblGap1_1();
        /// <summary>
        /// lFlags defaults to 0, and the attribute value comes back as a VARIANT converted to an
        /// object.
        /// </summary>
        [DispId(-2147417610), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)]
        object getAttribute([In, MarshalAs(UnmanagedType.BStr)] string strAttributeName, [In] int lFlags=0);
        // Holds the 52 vtable slots after getAttribute, removeAttribute through innerText.
        void _VtblGap2_52();

        // The setter comes first, as put_outerHTML precedes get_outerHTML in the vtable.
        [DispId(-2147417084)]
        string outerHTML
        {
            [DispId(-2147417084), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
            [DispId(-2147417084), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    [DefaultMember("item"), Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier, ComImport]
    public interface IHTMLElementCollection : IEnumerable
    {
        // Holds the 3 vtable slots before _newEnum, toString and length.
        void _VtblGap1_3();
        /// <summary>
        /// The custom marshaler wraps the COM enumerator as an IEnumerator, so foreach works over
        /// the collection; new hides the inherited IEnumerable.GetEnumerator.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Default member of the collection; name and index are optional VARIANTs, and the result
        /// is marshalled as IDispatch.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object item([In, Optional, MarshalAs(UnmanagedType.Struct)] object name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object index);

    }
}
