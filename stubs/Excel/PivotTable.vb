' Stand-in for Excel: a pivot table over external data (OLAP cube, SQL). Its data and layout would
' come from a server this stand-in cannot reach, so nothing is queried: the layout (fields, their
' items with the unique names an OLAP pivot reports, and the cells each takes) is what the workbook
' file holds, and is saved with it, as a saved workbook keeps its pivot tables. In the file:
'   <tabela nazwa tag polaczenie polecenie typ zakres strony wiersze kolumny dane>
'     <pole nazwa orientacja>  (1 rows, 2 columns, 3 page)
'       <element nazwa komorki dane/>  (cells showing the item; the data cells of a measure)
' zakres, strony, wiersze, kolumny, dane are TableRange1, PageRange, RowRange, ColumnRange and
' DataBodyRange; polaczenie, polecenie and typ are those of the table's cache.
Imports System.Xml.Linq

Namespace Excel

    Public Class PivotTable
        Implements INazwa
        Friend ReadOnly Arkusz As Worksheet
        Friend ReadOnly Pola As List(Of PivotField)
        Private ReadOnly _uklad As XElement
        Private ReadOnly _bufor As PivotCache

        ''' <summary>A table read from the file gets a cache of its own, which joins the workbook's.</summary>
        Friend Sub New(arkusz As Worksheet, uklad As XElement, Optional bufor As PivotCache = Nothing)
            Me.Arkusz = arkusz
            _uklad = uklad
            If bufor Is Nothing Then
                bufor = New PivotCache With {.Connection = uklad.@polaczenie, .CommandText = uklad.@polecenie, .CommandType = CInt(uklad.@typ)}
                arkusz.Skoroszyt.PivotCaches().Lista.Add(bufor)
            End If
            _bufor = bufor
            Name = uklad.@nazwa
            Tag = If(uklad.@tag, "")
            Pola = uklad.<pole>.Select(Function(p) New PivotField(Me, p)).ToList()
        End Sub

        Public Property Name As String
        Public Property Tag As String
        Public Property DisplayImmediateItems As Boolean
        Public Property DisplayEmptyRow As Boolean
        Public Property DisplayEmptyColumn As Boolean
        Public Property ViewCalculatedMembers As Boolean

        Public ReadOnly Property CacheIndex As Integer
            Get
                Return Arkusz.Skoroszyt.PivotCaches().Lista.IndexOf(_bufor) + 1
            End Get
        End Property

        Public ReadOnly Property TableRange1 As Range
            Get
                Return Obszar("zakres")
            End Get
        End Property

        Public ReadOnly Property PageRange As Range
            Get
                Return Obszar("strony")
            End Get
        End Property

        Public ReadOnly Property RowRange As Range
            Get
                Return Obszar("wiersze")
            End Get
        End Property

        Public ReadOnly Property ColumnRange As Range
            Get
                Return Obszar("kolumny")
            End Get
        End Property

        Public ReadOnly Property DataBodyRange As Range
            Get
                Return Obszar("dane")
            End Get
        End Property

        ''' <summary>An area of the layout; Nothing when the table has none.</summary>
        Private Function Obszar(atrybut As String) As Range
            Dim a = _uklad.Attribute(atrybut)
            Return If(a Is Nothing, Nothing, Range.ZTekstu(Arkusz.Skoroszyt, a.Value, Arkusz, True))
        End Function

        ''' <summary>The cell is in TableRange1 or PageRange (Excel's TableRange2).</summary>
        Friend Function Zawiera(r As Integer, c As Integer) As Boolean
            Return {TableRange1, PageRange}.Any(Function(z) z IsNot Nothing AndAlso z.Pierwszy.Zawiera(r, c))
        End Function

        ''' <summary>
        ''' LocationInTable of a cell and the item it shows: an item of a row (4), column (5) or page
        ''' field (6), a data cell of a measure (7); any other cell of the table is its body (8).
        ''' </summary>
        Friend Function Miejsce(r As Integer, c As Integer) As Tuple(Of Integer, PivotItem)
            For Each p In Pola
                For Each e In p.Elementy
                    If e.Zajmuje("komorki", r, c) Then Return Tuple.Create(3 + p.Orientacja, e)
                    If e.Zajmuje("dane", r, c) Then Return Tuple.Create(7, e)
                Next
            Next
            Return Tuple.Create(8, CType(Nothing, PivotItem))
        End Function

        Friend Function DoXml() As XElement
            Dim x = New XElement(_uklad)
            x.SetAttributeValue("nazwa", Name)
            x.SetAttributeValue("tag", Tag)
            x.SetAttributeValue("polaczenie", _bufor.Connection)
            x.SetAttributeValue("polecenie", _bufor.CommandText)
            x.SetAttributeValue("typ", _bufor.CommandType)
            Return x
        End Function

        Private ReadOnly Property Nazwa As String Implements INazwa.Nazwa
            Get
                Return Name
            End Get
        End Property
    End Class

    Public Class PivotField
        Friend ReadOnly Tabela As PivotTable
        Friend ReadOnly Orientacja As Integer
        Friend ReadOnly Elementy As List(Of PivotItem)

        Friend Sub New(tabela As PivotTable, x As XElement)
            Me.Tabela = tabela
            Name = x.@nazwa
            Orientacja = CInt(x.@orientacja)
            Elementy = x.<element>.Select(Function(e) New PivotItem(Me, e)).ToList()
        End Sub

        Public ReadOnly Property Name As String

        ''' <summary>The field's place among the table's fields of its orientation, from 1.</summary>
        Public ReadOnly Property Position As Integer
            Get
                Return Tabela.Pola.Where(Function(p) p.Orientacja = Orientacja).ToList().IndexOf(Me) + 1
            End Get
        End Property

        ''' <summary>The item a page field shows.</summary>
        Public ReadOnly Property CurrentPageName As String
            Get
                If Orientacja <> 3 OrElse Elementy.Count = 0 Then Throw Blad("Pole " & Name & " nie jest polem strony")
                Return Elementy(0).Name
            End Get
        End Property
    End Class

    Public Class PivotItem
        Friend ReadOnly Pole As PivotField
        Private ReadOnly _x As XElement

        Friend Sub New(pole As PivotField, x As XElement)
            Me.Pole = pole
            _x = x
            Name = x.@nazwa
        End Sub

        Public ReadOnly Property Name As String

        Friend Function Zajmuje(atrybut As String, r As Integer, c As Integer) As Boolean
            Dim a = _x.Attribute(atrybut)
            Return a IsNot Nothing AndAlso Range.ZTekstu(Pole.Tabela.Arkusz.Skoroszyt, a.Value, Pole.Tabela.Arkusz, True).Obszary.Any(Function(o) o.Zawiera(r, c))
        End Function
    End Class

End Namespace
