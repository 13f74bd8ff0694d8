' Stand-in for Excel: a worksheet keeps its cells (value, formula text, formats) in memory, with
' row and column attributes, selection, protection and print area. No formula engine.
Imports System.Globalization
Imports System.Xml.Linq

Namespace Excel

    ''' <summary>A cell; Wartosc is Nothing in a formula cell (nothing computes it).</summary>
    Friend Class Komorka
        Public Wartosc As Object
        Public Formula As String
        Public Format As String = "General"
        Public KolorIndeks As Integer = -4142
        Public Kolor As Integer = 16777215
        Public Zablokowana As Boolean = True
        Public RamkaKolor As Integer = -4142
        Public RamkaStyl As Integer = -4142

        Friend Function Kopia() As Komorka
            Return DirectCast(MemberwiseClone(), Komorka)
        End Function
    End Class

    ''' <summary>Attributes of a row or a column.</summary>
    Friend Class Pasmo
        Public Ukryte As Boolean
        Public Poziom As Integer = 1
        Public Szerokosc As Double = -1
    End Class

    ''' <summary>A rectangle of cells, 1-based and inclusive.</summary>
    Friend Structure Obszar
        Public R1, C1, R2, C2 As Integer

        Sub New(r1 As Integer, c1 As Integer, r2 As Integer, c2 As Integer)
            Me.R1 = Math.Min(r1, r2) : Me.C1 = Math.Min(c1, c2) : Me.R2 = Math.Max(r1, r2) : Me.C2 = Math.Max(c1, c2)
        End Sub

        Function Zawiera(r As Integer, c As Integer) As Boolean
            Return r >= R1 AndAlso r <= R2 AndAlso c >= C1 AndAlso c <= C2
        End Function

        ReadOnly Property CaleWiersze As Boolean
            Get
                Return C1 = 1 AndAlso C2 = Worksheet.MaxK
            End Get
        End Property

        ReadOnly Property CaleKolumny As Boolean
            Get
                Return R1 = 1 AndAlso R2 = Worksheet.MaxW
            End Get
        End Property
    End Structure

    Public Class Worksheet
        Implements INazwa
        Friend Const MaxW As Integer = 1048576
        Friend Const MaxK As Integer = 16384

        Friend ReadOnly Skoroszyt As Workbook
        Friend Komorki As New Dictionary(Of Long, Komorka)
        Friend Wiersze As New Dictionary(Of Integer, Pasmo)
        Friend Kolumny As New Dictionary(Of Integer, Pasmo)
        Friend ReadOnly Formatowania As New Dictionary(Of String, FormatConditions)
        Friend Zaznaczenie As Range
        Friend AktywnaKomorka As Range
        Private _nazwa As String
        Private _haslo As String = ""
        Friend ReadOnly Tabele As PivotTables

        Friend Sub New(wb As Workbook, nazwa As String)
            Skoroszyt = wb
            _nazwa = nazwa
            PageSetup = New PageSetup(Me)
            Tabele = New PivotTables(Me)
            Zaznaczenie = Zakres(1, 1, 1, 1)
            AktywnaKomorka = Zaznaczenie
        End Sub

        Public Property Name As String
            Get
                Return _nazwa
            End Get
            Set(v As String)
                Dim inny = Skoroszyt.Arkusze.Znajdz(v)
                If inny IsNot Nothing AndAlso inny IsNot Me Then Throw Blad("Arkusz o nazwie " & v & " już istnieje")
                _nazwa = v
                Skoroszyt.Saved = False
            End Set
        End Property

        ''' <summary>xlWorksheet.</summary>
        Public ReadOnly Property Type As Integer = -4167
        Public ReadOnly Property PageSetup As PageSetup
        Public ReadOnly Property ProtectContents As Boolean
        Public Property EnableOutlining As Boolean
        Public ReadOnly Property Shapes As New Kolekcja()
        Public ReadOnly Property Comments As New Kolekcja()
        Public ReadOnly Property ListObjects As New ListObjects()

        Public ReadOnly Property Parent As Workbook
            Get
                Return Skoroszyt
            End Get
        End Property

        ''' <summary>Range(Cell1, Cell2): addresses, names or ranges; two of them span a rectangle.</summary>
        Public ReadOnly Property Range(ParamArray a() As Object) As Range
            Get
                Dim r = ZakresZ(a(0))
                If Not Dany(a, 1) Then Return r
                Dim p = r.Pierwszy, d = ZakresZ(a(1)).Pierwszy
                Return Zakres(Math.Min(p.R1, d.R1), Math.Min(p.C1, d.C1), Math.Max(p.R2, d.R2), Math.Max(p.C2, d.C2))
            End Get
        End Property

        Private Function ZakresZ(o As Object) As Range
            Dim r = TryCast(o, Range)
            If r IsNot Nothing Then Return r
            r = Excel.Range.ZTekstu(Skoroszyt, CStr(o), Me, False)
            If r Is Nothing Then
                Dim n = DirectCast(Skoroszyt.Nazwy.Znajdz(CStr(o)), Name)
                If n Is Nothing Then Throw Blad("Nieprawidłowy zakres " & CStr(o))
                r = n.RefersToRange
            End If
            Return r
        End Function

        ''' <summary>Cells(), Cells(index) or Cells(row, column).</summary>
        Public ReadOnly Property Cells(ParamArray a() As Object) As Range
            Get
                Dim wszystkie = Zakres(1, 1, MaxW, MaxK)
                Return If(Dany(a, 0), wszystkie.Item(a), wszystkie)
            End Get
        End Property

        Public ReadOnly Property Rows(ParamArray a() As Object) As Range
            Get
                Dim r = Zakres(1, 1, MaxW, MaxK).Rows
                Return If(Dany(a, 0), r.Item(a), r)
            End Get
        End Property

        Public ReadOnly Property Columns(ParamArray a() As Object) As Range
            Get
                Dim r = Zakres(1, 1, MaxW, MaxK).Columns
                Return If(Dany(a, 0), r.Item(a), r)
            End Get
        End Property

        ''' <summary>From the first to the last cell that holds anything; A1 on an empty sheet.</summary>
        Public ReadOnly Property UsedRange As Range
            Get
                If Komorki.Count = 0 Then Return Zakres(1, 1, 1, 1)
                Dim poz = Komorki.Keys.Select(Function(k) Pozycja(k)).ToList()
                Return Zakres(poz.Min(Function(p) p.Item1), poz.Min(Function(p) p.Item2), poz.Max(Function(p) p.Item1), poz.Max(Function(p) p.Item2))
            End Get
        End Property

        ''' <summary>PivotTables() is the collection, PivotTables(i) one table (by number or name).</summary>
        Public Function PivotTables(ParamArray a() As Object) As Object
            Return If(Dany(a, 0), Tabele.Element(a), Tabele)
        End Function

        Public Function ChartObjects(ParamArray a() As Object) As Object
            Dim wykresy = New Kolekcja()
            Return If(Dany(a, 0), wykresy.Element(a), wykresy)
        End Function

        ''' <summary>Protect(Password, DrawingObjects, Contents, ...).</summary>
        Public Sub Protect(ParamArray a() As Object)
            _haslo = CStr(Arg(a, 0, ""))
            _ProtectContents = CBool(Arg(a, 2, True))
        End Sub

        Public Sub Unprotect(ParamArray a() As Object)
            If _haslo <> "" AndAlso CStr(Arg(a, 0, "")) <> _haslo Then Throw Blad("Podane hasło jest nieprawidłowe")
            _ProtectContents = False
            _haslo = ""
        End Sub

        Public Sub Activate()
            Skoroszyt.Activate()
            Dim poprzedni = Skoroszyt.Aktywny
            If poprzedni Is Me Then Return
            Skoroszyt.Aktywny = Me
            If poprzedni IsNot Nothing Then Skoroszyt.App.Zdarzenia.Wywolaj(1562, poprzedni)
            Skoroszyt.App.Zdarzenia.Wywolaj(1561, Me)
        End Sub

        Public Sub Delete()
            Dim lista = Skoroszyt.Arkusze.Lista
            If lista.Count = 1 Then Throw Blad("Skoroszyt musi zawierać co najmniej jeden arkusz")
            Dim i = lista.IndexOf(Me)
            lista.Remove(Me)
            If Skoroszyt.Aktywny Is Me Then
                Skoroszyt.Aktywny = Nothing
                DirectCast(lista(Math.Min(i, lista.Count - 1)), Worksheet).Activate()
            End If
            Skoroszyt.Saved = False
        End Sub

        Public Sub Calculate()
            Przelicz()
        End Sub

        ''' <summary>Reports the calculation (SheetCalculate) of a sheet that holds formulas.</summary>
        Friend Function Przelicz() As Boolean
            If Not Komorki.Values.Any(Function(k) k.Formula IsNot Nothing) Then Return False
            Skoroszyt.App.Zdarzenia.Wywolaj(1563, Me)
            Return True
        End Function

        ''' <summary>
        ''' References and names give their range; numbers, "text" and TRUE/FALSE their value. Any
        ''' other formula would need a formula engine and gives #NAME?.
        ''' </summary>
        Public Function Evaluate(wyrazenie As Object) As Object
            If TypeOf wyrazenie IsNot String Then Return wyrazenie
            Dim s = CStr(wyrazenie).Trim()
            If s.StartsWith("=") Then s = s.Substring(1).Trim()
            Dim liczba As Double
            If Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, liczba) Then Return liczba
            If s.Length >= 2 AndAlso s.StartsWith("""") AndAlso s.EndsWith("""") AndAlso Not s.Substring(1, s.Length - 2).Replace("""""", "").Contains("""") Then Return s.Substring(1, s.Length - 2).Replace("""""", """")
            If String.Equals(s, "TRUE", StringComparison.OrdinalIgnoreCase) Then Return True
            If String.Equals(s, "FALSE", StringComparison.OrdinalIgnoreCase) Then Return False
            Dim r = Excel.Range.ZTekstu(Skoroszyt, s, Me, False)
            If r IsNot Nothing Then Return r
            Dim n = DirectCast(Skoroszyt.Nazwy.Znajdz(s), Name)
            If n IsNot Nothing Then Return If(n.Zakres, Evaluate(n.Tekst))
            Return BladNazwy
        End Function

        Private ReadOnly Property Nazwa As String Implements INazwa.Nazwa
            Get
                Return _nazwa
            End Get
        End Property

        ' ---- cells ----

        Friend Function Zakres(r1 As Integer, c1 As Integer, r2 As Integer, c2 As Integer, Optional tryb As Integer = 0) As Range
            Return New Range(Me, {New Obszar(r1, c1, r2, c2)}.ToList(), tryb)
        End Function

        Friend Shared Function Klucz(r As Integer, c As Integer) As Long
            Return CLng(r) * (MaxK + 1) + c
        End Function

        Friend Shared Function Pozycja(k As Long) As Tuple(Of Integer, Integer)
            Return Tuple.Create(CInt(k \ (MaxK + 1)), CInt(k Mod (MaxK + 1)))
        End Function

        Friend Function DajKomorke(r As Integer, c As Integer, Optional utworz As Boolean = False) As Komorka
            Dim k As Komorka = Nothing
            If Not Komorki.TryGetValue(Klucz(r, c), k) AndAlso utworz Then
                k = New Komorka()
                Komorki(Klucz(r, c)) = k
            End If
            Return k
        End Function

        Friend Function DajPasmo(wiersz As Boolean, nr As Integer, Optional utworz As Boolean = False) As Pasmo
            Dim d = If(wiersz, Wiersze, Kolumny)
            Dim p As Pasmo = Nothing
            If Not d.TryGetValue(nr, p) AndAlso utworz Then
                p = New Pasmo()
                d(nr) = p
            End If
            Return p
        End Function

        ''' <summary>
        ''' Inserts (n &gt; 0) or deletes (n &lt; 0) rows (or columns) from position od, within the
        ''' band pasmoOd..pasmoDo of the other axis; whole rows (columns) move their attributes too.
        ''' </summary>
        Friend Sub Przesun(poWierszach As Boolean, od As Integer, n As Integer, pasmoOd As Integer, pasmoDo As Integer)
            Dim max = If(poWierszach, MaxW, MaxK)
            Dim nowe = New Dictionary(Of Long, Komorka)
            For Each para In Komorki
                Dim p = Pozycja(para.Key)
                Dim os = If(poWierszach, p.Item1, p.Item2), inna = If(poWierszach, p.Item2, p.Item1)
                If inna >= pasmoOd AndAlso inna <= pasmoDo AndAlso os >= od Then
                    If n < 0 AndAlso os < od - n Then Continue For
                    os += n
                    If os > max Then Throw Blad("Nie można przesunąć niepustych komórek poza arkusz")
                End If
                nowe(If(poWierszach, Klucz(os, inna), Klucz(inna, os))) = para.Value
            Next
            Komorki = nowe
            If pasmoOd = 1 AndAlso pasmoDo = If(poWierszach, MaxK, MaxW) Then
                Dim d = If(poWierszach, Wiersze, Kolumny)
                Dim przesuniete = d.Where(Function(x) x.Key < od OrElse x.Key >= od - Math.Min(n, 0)).
                    ToDictionary(Function(x) If(x.Key < od, x.Key, x.Key + n), Function(x) x.Value)
                If poWierszach Then Wiersze = przesuniete Else Kolumny = przesuniete
            End If
            Skoroszyt.Saved = False
        End Sub

        ' ---- file ----

        Friend Function DoXml() As XElement
            Return <arkusz nazwa=<%= _nazwa %> wydruk=<%= PageSetup.PrintArea %> haslo=<%= _haslo %> chroniony=<%= _ProtectContents %>>
                       <%= From para In Komorki Let p = Pozycja(para.Key), k = para.Value
                           Select <k w=<%= p.Item1 %> c=<%= p.Item2 %> f=<%= k.Formula %> nf=<%= k.Format %> ki=<%= k.KolorIndeks %>
                                      kolor=<%= k.Kolor %> blok=<%= k.Zablokowana %>><%= Workbook.ZapiszWartosc(k.Wartosc) %></k> %>
                       <%= From d In {Wiersze, Kolumny} From para In d
                           Select <pasmo wiersz=<%= d Is Wiersze %> nr=<%= para.Key %> ukryte=<%= para.Value.Ukryte %>
                                      poziom=<%= para.Value.Poziom %> szer=<%= para.Value.Szerokosc %>/> %>
                       <%= Tabele.Lista.Cast(Of PivotTable)().Select(Function(t) t.DoXml()) %>
                   </arkusz>
        End Function

        Friend Sub ZXml(x As XElement)
            For Each e In x.<k>
                Komorki(Klucz(CInt(e.@w), CInt(e.@c))) = New Komorka With {.Wartosc = Workbook.WczytajWartosc(e), .Formula = e.@f,
                    .Format = e.@nf, .KolorIndeks = CInt(e.@ki), .Kolor = CInt(e.@kolor), .Zablokowana = CBool(e.@blok)}
            Next
            For Each e In x.<pasmo>
                Dim p = DajPasmo(CBool(e.@wiersz), CInt(e.@nr), True)
                p.Ukryte = CBool(e.@ukryte)
                p.Poziom = CInt(e.@poziom)
                p.Szerokosc = Double.Parse(e.@szer, CultureInfo.InvariantCulture)
            Next
            For Each e In x.<tabela>
                Tabele.Lista.Add(New PivotTable(Me, e))
            Next
            PageSetup.PrintArea = x.@wydruk
            _haslo = x.@haslo
            _ProtectContents = CBool(x.@chroniony)
        End Sub
    End Class

    Public Class PageSetup
        Private ReadOnly _arkusz As Worksheet
        Private _obszar As String = ""

        Friend Sub New(arkusz As Worksheet)
            _arkusz = arkusz
        End Sub

        ''' <summary>Kept as an absolute A1 address of the sheet; "" when none is set.</summary>
        Public Property PrintArea As Object
            Get
                Return _obszar
            End Get
            Set(v As Object)
                Dim s = If(TypeOf v Is String, CStr(v), "")
                _obszar = If(s = "", "", Range.ZTekstu(_arkusz.Skoroszyt, s.TrimStart("="c), _arkusz, True).Adres(True, True, False, False))
            End Set
        End Property
    End Class

    ''' <summary>
    ''' Pivot tables of a sheet: those the workbook file holds, with their layout, and those Add
    ''' makes. Add makes a table with no fields at the destination cell, on the cache given, which
    ''' keeps the connection and command and joins the workbook's PivotCaches.
    ''' </summary>
    Public Class PivotTables
        Inherits Kolekcja
        Private ReadOnly _arkusz As Worksheet

        Friend Sub New(arkusz As Worksheet)
            _arkusz = arkusz
        End Sub

        ''' <summary>Add(PivotCache, TableDestination, TableName, ...).</summary>
        Public Function Add(bufor As Object, cel As Object, ParamArray a() As Object) As PivotTable
            Dim bufory = _arkusz.Skoroszyt.PivotCaches().Lista
            If Not bufory.Contains(bufor) Then bufory.Add(bufor)
            Dim t = New PivotTable(_arkusz, <tabela nazwa=<%= Arg(a, 0, "PivotTable" & (Lista.Count + 1)) %>
                                                zakres=<%= DirectCast(cel, Range).Adres(False, False, False, False) %>/>, DirectCast(bufor, PivotCache))
            Lista.Add(t)
            _arkusz.Skoroszyt.Saved = False
            Return t
        End Function
    End Class

    Public Class ListObjects
        Inherits Kolekcja

        Public Function Add(ParamArray a() As Object) As Object
            Throw Blad("Nie można połączyć się ze źródłem danych zewnętrznych tabeli")
        End Function
    End Class

End Namespace
