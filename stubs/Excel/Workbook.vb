' Stand-in for Excel: workbooks, their sheets, names and custom document properties. Workbooks
' open from and save to an XML file of this stand-in's own (whatever the extension); no Excel file
' format is read or written.
Imports System.Globalization
Imports System.IO
Imports System.Xml.Linq

Namespace Excel

    Public Class Workbooks
        Inherits Kolekcja
        Private ReadOnly _app As Application
        Private _numer As Integer

        Friend Sub New(app As Application)
            _app = app
        End Sub

        Public Function Add(ParamArray a() As Object) As Workbook
            _numer += 1
            Dim wb = New Workbook(_app, "Book" & _numer, "")
            wb.Arkusze.Nowy(Nothing)
            Lista.Add(wb)
            _app.Zdarzenia.Wywolaj(1565, wb)
            wb.Activate()
            Return wb
        End Function

        ''' <summary>Open(Filename, UpdateLinks, ReadOnly, ... CorruptLoad): only the file name counts.</summary>
        Public Function Open(plik As Object, ParamArray a() As Object) As Workbook
            Dim pelna = System.IO.Path.GetFullPath(System.IO.Path.Combine(_app.DefaultFilePath, CStr(plik)))
            Dim wb = Lista.Cast(Of Workbook)().FirstOrDefault(Function(w) String.Equals(w.FullName, pelna, StringComparison.OrdinalIgnoreCase))
            If wb Is Nothing Then
                If Znajdz(System.IO.Path.GetFileName(pelna)) IsNot Nothing Then Throw Blad("Skoroszyt o nazwie " & System.IO.Path.GetFileName(pelna) & " jest już otwarty")
                wb = New Workbook(_app, System.IO.Path.GetFileName(pelna), System.IO.Path.GetDirectoryName(pelna))
                wb.Wczytaj(pelna)
                Lista.Add(wb)
                _app.Zdarzenia.Wywolaj(1567, wb)
            End If
            wb.Activate()
            Return wb
        End Function

        Public Sub Close()
            For Each wb As Workbook In Lista.ToList()
                wb.Close()
            Next
        End Sub
    End Class

    Public Class Workbook
        Implements INazwa

        Friend ReadOnly App As Application
        Friend ReadOnly Arkusze As Sheets
        Friend ReadOnly Nazwy As Names
        Friend ReadOnly Wlasciwosci As New DocumentProperties()
        Friend Aktywny As Worksheet
        Private _nazwa As String
        Private _sciezka As String

        Friend Sub New(app As Application, nazwa As String, sciezka As String)
            Me.App = app
            _nazwa = nazwa
            _sciezka = sciezka
            Arkusze = New Sheets(Me)
            Nazwy = New Names(Me)
        End Sub

        Public ReadOnly Property Name As String
            Get
                Return _nazwa
            End Get
        End Property

        Public ReadOnly Property Path As String
            Get
                Return _sciezka
            End Get
        End Property

        Public ReadOnly Property FullName As String
            Get
                Return If(_sciezka = "", _nazwa, System.IO.Path.Combine(_sciezka, _nazwa))
            End Get
        End Property

        Public Property Saved As Boolean = True

        Public ReadOnly Property Worksheets As Sheets
            Get
                Return Arkusze
            End Get
        End Property

        Public ReadOnly Property Sheets As Sheets
            Get
                Return Arkusze
            End Get
        End Property

        Public ReadOnly Property Names As Names
            Get
                Return Nazwy
            End Get
        End Property

        Public ReadOnly Property CustomDocumentProperties As DocumentProperties
            Get
                Return Wlasciwosci
            End Get
        End Property

        ''' <summary>Chart sheets and data connections need sources this stand-in has not.</summary>
        Public ReadOnly Property Charts As New Kolekcja()
        Public ReadOnly Property Connections As New Kolekcja()
        Public ReadOnly Property IconSets As New Kolekcja(Enumerable.Range(1, 20).Select(Function(i) CObj(New IconSet(i))))
        Private ReadOnly _bufory As New PivotCaches()

        Public Function PivotCaches() As PivotCaches
            Return _bufory
        End Function

        Public Sub RefreshAll()
        End Sub

        Public Sub Activate()
            Dim poprzedni = App.Aktywny
            If poprzedni Is Me Then Return
            App.Aktywny = Me
            If poprzedni IsNot Nothing Then App.Zdarzenia.Wywolaj(1569, poprzedni)
            App.Zdarzenia.Wywolaj(1568, Me)
        End Sub

        ''' <summary>Close(SaveChanges, Filename, RouteWorkbook); without SaveChanges nothing is saved.</summary>
        Public Sub Close(ParamArray a() As Object)
            If CBool(App.Zdarzenia.Wywolaj(1570, Me, False)(1)) Then Return
            If CBool(Arg(a, 0, False)) Then
                If Dany(a, 1) AndAlso _sciezka = "" Then SaveAs(a(1)) Else Save()
            End If
            Dim lista = App.Skoroszyty.Lista
            lista.Remove(Me)
            If App.Aktywny Is Me Then
                App.Aktywny = Nothing
                App.Zdarzenia.Wywolaj(1569, Me)
                If lista.Count > 0 Then DirectCast(lista(lista.Count - 1), Workbook).Activate()
            End If
        End Sub

        ''' <summary>A never saved workbook goes to DefaultFilePath under its name.</summary>
        Public Sub Save()
            If _sciezka = "" Then
                SaveAs(_nazwa & ".xlsx")
            ElseIf Not CBool(App.Zdarzenia.Wywolaj(1571, Me, False, False)(2)) Then
                Zapisz(FullName)
                Saved = True
            End If
        End Sub

        ''' <summary>SaveAs(Filename, FileFormat, ...): the format arguments are not used.</summary>
        Public Sub SaveAs(plik As Object, ParamArray a() As Object)
            If CBool(App.Zdarzenia.Wywolaj(1571, Me, False, False)(2)) Then Return
            Dim pelna = System.IO.Path.GetFullPath(System.IO.Path.Combine(App.DefaultFilePath, CStr(plik)))
            Zapisz(pelna)
            _nazwa = System.IO.Path.GetFileName(pelna)
            _sciezka = System.IO.Path.GetDirectoryName(pelna)
            Saved = True
        End Sub

        Public Sub SaveCopyAs(plik As Object)
            Zapisz(System.IO.Path.GetFullPath(System.IO.Path.Combine(App.DefaultFilePath, CStr(plik))))
        End Sub

        Private ReadOnly Property Nazwa As String Implements INazwa.Nazwa
            Get
                Return _nazwa
            End Get
        End Property

        Private Sub Zapisz(plik As String)
            Dim x = <skoroszyt>
                        <%= From ws As Worksheet In Arkusze.Lista Select ws.DoXml() %>
                        <%= From n As Name In Nazwy.Lista Select <nazwa nazwa=<%= n.Name %> odwolanie=<%= n.RefersTo %>/> %>
                        <%= From p As DocumentProperty In Wlasciwosci.Lista
                            Select <wlasciwosc nazwa=<%= p.Name %> typ=<%= p.Type %>><%= ZapiszWartosc(p.Value) %></wlasciwosc> %>
                    </skoroszyt>
            x.Save(plik)
        End Sub

        Friend Sub Wczytaj(plik As String)
            Dim x As XElement
            Try
                x = XElement.Load(plik)
            Catch ex As Exception When TypeOf ex Is IOException OrElse TypeOf ex Is Xml.XmlException OrElse TypeOf ex Is UnauthorizedAccessException
                Throw Blad("Nie można otworzyć pliku " & plik & ": " & ex.Message)
            End Try
            If x.Name <> "skoroszyt" Then Throw Blad("Format pliku " & plik & " jest nieprawidłowy")
            For Each a In x.<arkusz>
                Arkusze.Nowy(Nothing, a.@nazwa).ZXml(a)
            Next
            For Each n In x.<nazwa>
                Nazwy.Add(n.@nazwa, n.@odwolanie)
            Next
            For Each p In x.<wlasciwosc>
                Wlasciwosci.Add(p.@nazwa, False, CInt(p.@typ), WczytajWartosc(p))
            Next
            Aktywny = DirectCast(Arkusze.Lista(0), Worksheet)
        End Sub

        ''' <summary>A value kept with its type: S text, N number, B logical, D date, E error.</summary>
        Friend Shared Function ZapiszWartosc(v As Object) As Object()
            If v Is Nothing Then Return {}
            Dim t = If(TypeOf v Is Double, "N", If(TypeOf v Is Boolean, "B", If(TypeOf v Is Date, "D", If(TypeOf v Is Integer, "E", "S"))))
            Dim s = If(TypeOf v Is Date, CDate(v).ToString("o"), Convert.ToString(v, CultureInfo.InvariantCulture))
            Return {New XAttribute("t", t), If(t = "N", CDbl(v).ToString("R", CultureInfo.InvariantCulture), s)}
        End Function

        Friend Shared Function WczytajWartosc(e As XElement) As Object
            Select Case e.@t
                Case "N" : Return Double.Parse(e.Value, CultureInfo.InvariantCulture)
                Case "B" : Return Boolean.Parse(e.Value)
                Case "D" : Return Date.Parse(e.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                Case "E" : Return Integer.Parse(e.Value, CultureInfo.InvariantCulture)
                Case "S" : Return e.Value
            End Select
            Return Nothing
        End Function
    End Class

    ''' <summary>Worksheets of a workbook (Sheets and Worksheets are the same here: no chart sheets).</summary>
    Public Class Sheets
        Inherits Kolekcja
        Private ReadOnly _wb As Workbook

        Friend Sub New(wb As Workbook)
            _wb = wb
        End Sub

        ''' <summary>Add(Before, After, Count, Type): new sheets go before the active one and the last becomes active.</summary>
        Public Function Add(ParamArray a() As Object) As Worksheet
            Dim ws As Worksheet = Nothing
            For i = 1 To CInt(Arg(a, 2, 1))
                If Dany(a, 1) Then
                    ws = Nowy(Lista.IndexOf(a(1)) + 1)
                Else
                    ws = Nowy(Lista.IndexOf(If(Arg(a, 0), _wb.Aktywny)))
                End If
                _wb.App.Zdarzenia.Wywolaj(1573, _wb, ws)
            Next
            ws.Activate()
            Return ws
        End Function

        Friend Function Nowy(pozycja As Integer?, Optional nazwa As String = Nothing) As Worksheet
            If nazwa Is Nothing Then
                Dim n = 1
                While Znajdz("Sheet" & n) IsNot Nothing
                    n += 1
                End While
                nazwa = "Sheet" & n
            End If
            Dim ws = New Worksheet(_wb, nazwa)
            Lista.Insert(If(pozycja.HasValue AndAlso pozycja.Value >= 0, pozycja.Value, Lista.Count), ws)
            If _wb.Aktywny Is Nothing Then _wb.Aktywny = ws
            Return ws
        End Function
    End Class

    ''' <summary>Workbook names, kept in name order as Excel does.</summary>
    Public Class Names
        Inherits Kolekcja
        Private ReadOnly _wb As Workbook

        Friend Sub New(wb As Workbook)
            _wb = wb
        End Sub

        ''' <summary>Item(Index, IndexLocal, RefersTo): by number or name, or by local name.</summary>
        Friend Overrides Function Element(a() As Object) As Object
            Return MyBase.Element({If(Arg(a, 0), Arg(a, 1))})
        End Function

        ''' <summary>Add(Name, RefersTo, Visible, MacroType, ShortcutKey, Category, NameLocal, RefersToLocal,
        ''' CategoryLocal, RefersToR1C1, RefersToR1C1Local); an existing name gets the new reference.</summary>
        Public Function Add(ParamArray a() As Object) As Name
            Dim nazwa = CStr(If(Arg(a, 0), Arg(a, 6)))
            Dim odw = {1, 7, 9, 10}.Where(Function(i) Dany(a, i)).Select(Function(i) a(i)).First()
            Dim n = DirectCast(Znajdz(nazwa), Name)
            If n Is Nothing Then
                n = New Name(_wb, nazwa)
                Lista.Add(n)
                Lista.Sort(Function(x, y) String.Compare(DirectCast(x, Name).Name, DirectCast(y, Name).Name, StringComparison.OrdinalIgnoreCase))
            End If
            Dim r = TryCast(odw, Range)
            If r Is Nothing Then r = Range.ZTekstu(_wb, CStr(odw).TrimStart("="c), _wb.Aktywny, False)
            n.Zakres = r
            n.Tekst = If(r Is Nothing, CStr(odw), Nothing)
            _wb.Saved = False
            Return n
        End Function
    End Class

    Public Class Name
        Implements INazwa
        Private ReadOnly _wb As Workbook
        Friend Zakres As Range
        Friend Tekst As String

        Friend Sub New(wb As Workbook, nazwa As String)
            _wb = wb
            Name = nazwa
        End Sub

        Public ReadOnly Property Name As String

        Public ReadOnly Property RefersTo As String
            Get
                Return If(Zakres Is Nothing, Tekst, "=" & Zakres.Adres(True, True, False, True))
            End Get
        End Property

        Public ReadOnly Property RefersToR1C1 As String
            Get
                Return If(Zakres Is Nothing, Tekst, "=" & Zakres.Adres(True, True, True, True))
            End Get
        End Property

        Public ReadOnly Property RefersToRange As Range
            Get
                If Zakres Is Nothing Then Throw Blad("Nazwa " & Name & " nie odwołuje się do zakresu")
                Return Zakres
            End Get
        End Property

        Public Sub Delete()
            _wb.Nazwy.Lista.Remove(Me)
            _wb.Saved = False
        End Sub

        Private ReadOnly Property Nazwa As String Implements INazwa.Nazwa
            Get
                Return Name
            End Get
        End Property
    End Class

    Public Class DocumentProperties
        Inherits Kolekcja

        ''' <summary>Add(Name, LinkToContent, Type, Value, LinkSource); Type 1 number, 2 logical, 3 date, 4 text, 5 float.</summary>
        Public Function Add(ParamArray a() As Object) As DocumentProperty
            If Znajdz(CStr(a(0))) IsNot Nothing Then Throw Blad("Właściwość " & CStr(a(0)) & " już istnieje")
            Dim p = New DocumentProperty(Me, CStr(a(0)), CInt(Arg(a, 2, 4)))
            p.Value = Arg(a, 3)
            Lista.Add(p)
            Return p
        End Function
    End Class

    Public Class DocumentProperty
        Implements INazwa
        Private ReadOnly _wlasciwosci As DocumentProperties
        Private _wartosc As Object

        Friend Sub New(wlasciwosci As DocumentProperties, nazwa As String, typ As Integer)
            _wlasciwosci = wlasciwosci
            Name = nazwa
            Type = typ
        End Sub

        Public ReadOnly Property Name As String
        Public ReadOnly Property Type As Integer

        Public Property Value As Object
            Get
                Return _wartosc
            End Get
            Set(v As Object)
                Select Case Type
                    Case 1 : _wartosc = CInt(v)
                    Case 2 : _wartosc = CBool(v)
                    Case 3 : _wartosc = CDate(v)
                    Case 5 : _wartosc = CDbl(v)
                    Case Else : _wartosc = CStr(v)
                End Select
            End Set
        End Property

        Public Sub Delete()
            _wlasciwosci.Lista.Remove(Me)
        End Sub

        Private ReadOnly Property Nazwa As String Implements INazwa.Nazwa
            Get
                Return Name
            End Get
        End Property
    End Class

    ''' <summary>
    ''' Caches for external data (OLAP, SQL): Create and Add make a cache that keeps its connection
    ''' and command; it joins the collection with the pivot table PivotTables.Add makes on it, or
    ''' with a table read from the workbook file. Its source is a server this stand-in cannot reach,
    ''' so no cache is ever queried or refreshed.
    ''' </summary>
    Public Class PivotCaches
        Inherits Kolekcja

        Public Function Create(ParamArray a() As Object) As PivotCache
            Return New PivotCache()
        End Function

        Public Function Add(ParamArray a() As Object) As PivotCache
            Return New PivotCache()
        End Function
    End Class

    Public Class PivotCache
        Public Property Connection As Object
        Public Property CommandText As Object
        Public Property CommandType As Object
        Public Property MaintainConnection As Boolean = True
        Public Property SavePassword As Boolean
    End Class

    Public Class IconSet
        Friend Sub New(id As Integer)
            Me.ID = id
        End Sub

        Public ReadOnly Property ID As Integer
    End Class

End Namespace
