' Stand-in for Excel: Range over one or more rectangles (areas) of a worksheet. A range from Rows or
' Columns counts and indexes rows or columns, as in Excel. Values are what was written (numbers
' as Double, errors as Int32); a formula is kept as text and has no computed value.
Imports System.Globalization
Imports System.Runtime.InteropServices
Imports System.Text.RegularExpressions

Namespace Excel

    Public Class Range
        Friend ReadOnly Arkusz As Worksheet
        Friend ReadOnly Obszary As List(Of Obszar)
        ''' <summary>0 cells, 1 rows, 2 columns.</summary>
        Friend ReadOnly Tryb As Integer

        Private Shared ReadOnly RxA1 As New Regex("^\$?([A-Za-z]{0,3})\$?([0-9]{0,7})$")
        Private Shared ReadOnly RxR1C1 As New Regex("^[RWZ]([0-9]+)[CKS]([0-9]+)$", RegexOptions.IgnoreCase)
        Private Shared ReadOnly RxOdwolanie As New Regex("(?<![\p{L}\p{N}_.$])(?:(?:'[^']*(?:''[^']*)*'|[\p{L}_][\p{L}\p{N}_.]*)!)?\$?[A-Za-z]{1,3}\$?[0-9]+(?::\$?[A-Za-z]{1,3}\$?[0-9]+)?(?![\p{L}\p{N}_(])")

        Friend Sub New(arkusz As Worksheet, obszary As List(Of Obszar), Optional tryb As Integer = 0)
            Me.Arkusz = arkusz
            Me.Obszary = obszary
            Me.Tryb = tryb
        End Sub

        Friend ReadOnly Property Pierwszy As Obszar
            Get
                Return Obszary(0)
            End Get
        End Property

        Private ReadOnly Property App As Application
            Get
                Return Arkusz.Skoroszyt.App
            End Get
        End Property

        Private Function Nowy(o As Obszar, Optional tryb As Integer = 0) As Range
            Return New Range(Arkusz, {o}.ToList(), tryb)
        End Function

        Private Function Komorka(r As Integer, c As Integer) As Range
            Return Nowy(New Obszar(r, c, r, c))
        End Function

        ' ---- position and shape ----

        Public ReadOnly Property Row As Integer
            Get
                Return Pierwszy.R1
            End Get
        End Property

        Public ReadOnly Property Column As Integer
            Get
                Return Pierwszy.C1
            End Get
        End Property

        Public ReadOnly Property Worksheet As Worksheet
            Get
                Return Arkusz
            End Get
        End Property

        Public ReadOnly Property Parent As Worksheet
            Get
                Return Arkusz
            End Get
        End Property

        Public ReadOnly Property Application As Object
            Get
                Return App
            End Get
        End Property

        Public ReadOnly Property Count As Integer
            Get
                Dim o = Pierwszy
                If Tryb = 1 Then Return o.R2 - o.R1 + 1
                If Tryb = 2 Then Return o.C2 - o.C1 + 1
                Return CInt(Obszary.Sum(Function(x) CLng(x.R2 - x.R1 + 1) * (x.C2 - x.C1 + 1)))
            End Get
        End Property

        Public ReadOnly Property Cells As Range
            Get
                Return New Range(Arkusz, Obszary, 0)
            End Get
        End Property

        Public ReadOnly Property Rows As Range
            Get
                Return New Range(Arkusz, Obszary, 1)
            End Get
        End Property

        Public ReadOnly Property Columns As Range
            Get
                Return New Range(Arkusz, Obszary, 2)
            End Get
        End Property

        Public ReadOnly Property Areas As Kolekcja
            Get
                Return New Kolekcja(Obszary.Select(Function(o) CObj(Nowy(o))))
            End Get
        End Property

        Public ReadOnly Property EntireRow As Range
            Get
                Return New Range(Arkusz, Obszary.Select(Function(o) New Obszar(o.R1, 1, o.R2, Excel.Worksheet.MaxK)).ToList())
            End Get
        End Property

        Public ReadOnly Property EntireColumn As Range
            Get
                Return New Range(Arkusz, Obszary.Select(Function(o) New Obszar(1, o.C1, Excel.Worksheet.MaxW, o.C2)).ToList())
            End Get
        End Property

        ''' <summary>Item(row, column) relative to the first cell, or Item(index) through the cells, rows or columns.</summary>
        Public ReadOnly Property Item(ParamArray a() As Object) As Range
            Get
                Dim o = Pierwszy
                If Dany(a, 1) Then Return Komorka(o.R1 + CInt(a(0)) - 1, o.C1 + CInt(a(1)) - 1)
                Dim i = CInt(a(0)) - 1
                If Tryb = 1 Then Return Nowy(New Obszar(o.R1 + i, o.C1, o.R1 + i, o.C2), 1)
                If Tryb = 2 Then Return Nowy(New Obszar(o.R1, o.C1 + i, o.R2, o.C1 + i), 2)
                Dim w = o.C2 - o.C1 + 1
                Return Komorka(o.R1 + i \ w, o.C1 + i Mod w)
            End Get
        End Property

        ''' <summary>Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo); R1C1 is given absolute.</summary>
        Public ReadOnly Property Address(ParamArray a() As Object) As String
            Get
                Return Adres(CBool(Arg(a, 0, True)), CBool(Arg(a, 1, True)), CInt(Arg(a, 2, 1)) = -4150, CBool(Arg(a, 3, False)), CBool(Arg(a, 3, False)))
            End Get
        End Property

        Friend Function Adres(absW As Boolean, absK As Boolean, r1c1 As Boolean, zArkuszem As Boolean, Optional zeSkoroszytem As Boolean = False) As String
            Dim przed = ""
            If zArkuszem Then
                przed = If(zeSkoroszytem, "[" & Arkusz.Skoroszyt.Name & "]", "") & Arkusz.Name
                If Not Regex.IsMatch(przed, "^[\p{L}_][\p{L}\p{N}_.]*$") AndAlso Not Regex.IsMatch(przed, "^\[[^\]]+\][\p{L}_][\p{L}\p{N}_.]*$") Then przed = "'" & przed.Replace("'", "''") & "'"
                przed &= "!"
            End If
            Return String.Join(",", Obszary.Select(Function(o) przed & AdresObszaru(o, absW, absK, r1c1)))
        End Function

        Private Shared Function AdresObszaru(o As Obszar, absW As Boolean, absK As Boolean, r1c1 As Boolean) As String
            Dim pojedyncza = o.R1 = o.R2 AndAlso o.C1 = o.C2
            If r1c1 Then Return "R" & o.R1 & "C" & o.C1 & If(pojedyncza, "", ":R" & o.R2 & "C" & o.C2)
            Dim dw = If(absW, "$", ""), dk = If(absK, "$", "")
            If o.CaleKolumny Then Return dk & Kolumna(o.C1) & ":" & dk & Kolumna(o.C2)
            If o.CaleWiersze Then Return dw & o.R1 & ":" & dw & o.R2
            Dim p = dk & Kolumna(o.C1) & dw & o.R1
            Return If(pojedyncza, p, p & ":" & dk & Kolumna(o.C2) & dw & o.R2)
        End Function

        Friend Shared Function Kolumna(n As Integer) As String
            Dim s = ""
            While n > 0
                s = ChrW(AscW("A"c) + (n - 1) Mod 26) & s
                n = (n - 1) \ 26
            End While
            Return s
        End Function

        ''' <summary>
        ''' Parses "A1", "$A$1:$B$2", "A:C", "1:3", "R1C1" (also W1K1, Z1S1) and lists of them split
        ''' by commas, each with an optional sheet ('Sheet 1'!A1). Nothing when it is no reference.
        ''' </summary>
        Friend Shared Function ZTekstu(wb As Workbook, s As String, domyslny As Worksheet, wymagany As Boolean) As Range
            Dim ark = domyslny
            Dim obszary = New List(Of Obszar)
            For Each czesc In s.Split(","c)
                Dim t = czesc.Trim()
                Dim i = t.LastIndexOf("!"c)
                If i >= 0 Then
                    Dim nazwa = t.Substring(0, i)
                    If nazwa.Length > 1 AndAlso nazwa.StartsWith("'") AndAlso nazwa.EndsWith("'") Then nazwa = nazwa.Substring(1, nazwa.Length - 2).Replace("''", "'")
                    ark = TryCast(wb.Arkusze.Znajdz(nazwa), Worksheet)
                    t = t.Substring(i + 1)
                End If
                Dim o As Obszar
                If ark Is Nothing OrElse Not ParsujObszar(t, o) Then
                    If wymagany Then Throw Blad("Nieprawidłowe odwołanie " & s)
                    Return Nothing
                End If
                obszary.Add(o)
            Next
            Return New Range(ark, obszary)
        End Function

        Private Shared Function ParsujObszar(t As String, ByRef o As Obszar) As Boolean
            Dim cz = t.Split(":"c)
            Dim r1, c1, r2, c2 As Integer
            If cz.Length > 2 OrElse Not Punkt(cz(0), r1, c1) OrElse Not Punkt(cz(cz.Length - 1), r2, c2) Then Return False
            If (r1 = 0) <> (r2 = 0) OrElse (c1 = 0) <> (c2 = 0) OrElse (cz.Length = 1 AndAlso (r1 = 0 OrElse c1 = 0)) Then Return False
            If r1 = 0 Then r1 = 1 : r2 = Excel.Worksheet.MaxW
            If c1 = 0 Then c1 = 1 : c2 = Excel.Worksheet.MaxK
            o = New Obszar(r1, c1, r2, c2)
            Return True
        End Function

        ''' <summary>A cell, or a row number alone (column 0) or column letters alone (row 0).</summary>
        Private Shared Function Punkt(p As String, ByRef r As Integer, ByRef c As Integer) As Boolean
            Dim m = RxR1C1.Match(p)
            If m.Success Then
                r = CInt(m.Groups(1).Value) : c = CInt(m.Groups(2).Value)
                Return r >= 1 AndAlso r <= Excel.Worksheet.MaxW AndAlso c >= 1 AndAlso c <= Excel.Worksheet.MaxK
            End If
            m = RxA1.Match(p)
            If Not m.Success OrElse p.Replace("$", "") = "" Then Return False
            c = 0
            For Each z In m.Groups(1).Value.ToUpperInvariant()
                c = c * 26 + AscW(z) - AscW("A"c) + 1
            Next
            r = If(m.Groups(2).Value = "", 0, CInt(m.Groups(2).Value))
            Return (m.Groups(2).Value = "" OrElse r >= 1) AndAlso r <= Excel.Worksheet.MaxW AndAlso c <= Excel.Worksheet.MaxK
        End Function

        ' ---- reading and writing cells ----

        ''' <summary>One cell gives its value; more give an Object(,) with lower bounds 1 (first area).</summary>
        Friend Function Tablica(f As Func(Of Komorka, Object)) As Object
            Dim o = Pierwszy
            If o.R1 = o.R2 AndAlso o.C1 = o.C2 Then Return f(Arkusz.DajKomorke(o.R1, o.C1))
            Dim t = Array.CreateInstance(GetType(Object), {o.R2 - o.R1 + 1, o.C2 - o.C1 + 1}, {1, 1})
            For r = o.R1 To o.R2
                For c = o.C1 To o.C2
                    t.SetValue(f(Arkusz.DajKomorke(r, c)), r - o.R1 + 1, c - o.C1 + 1)
                Next
            Next
            Return t
        End Function

        ''' <summary>The value shared by all cells of the first area, Nothing (Excel's Null) when they differ.</summary>
        Friend Function Wspolna(f As Func(Of Komorka, Object)) As Object
            Dim o = Pierwszy
            Dim pierwsza = f(Arkusz.DajKomorke(o.R1, o.C1))
            For r = o.R1 To o.R2
                For c = o.C1 To o.C2
                    If Not Equals(f(Arkusz.DajKomorke(r, c)), pierwsza) Then Return Nothing
                Next
            Next
            Return pierwsza
        End Function

        ''' <summary>
        ''' Writes a value (all areas) or an array (first area, from its lower bounds; a single row or
        ''' column repeats, cells past the array get #N/A). Content writes raise SheetChange.
        ''' </summary>
        Friend Sub Wpisz(v As Object, f As Action(Of Komorka, Object), Optional tresc As Boolean = True)
            SprawdzOchrone()
            Dim t = If(TypeOf v Is String, Nothing, TryCast(v, Array))
            For Each o In If(t Is Nothing, Obszary, {Pierwszy}.ToList())
                For r = o.R1 To o.R2
                    For c = o.C1 To o.C2
                        Dim x = If(t Is Nothing, v, ElementTablicy(t, r - o.R1, c - o.C1))
                        Dim k = Arkusz.DajKomorke(r, c, Not tresc OrElse Not (x Is Nothing OrElse "".Equals(x)))
                        If k IsNot Nothing Then f(k, x)
                    Next
                Next
            Next
            Arkusz.Skoroszyt.Saved = False
            If tresc Then App.Zdarzenia.Wywolaj(1564, Arkusz, Me)
        End Sub

        Private Sub SprawdzOchrone()
            If Arkusz.ProtectContents AndAlso Obszary.Any(Function(o) Enumerable.Range(o.R1, o.R2 - o.R1 + 1).Any(Function(r) Enumerable.Range(o.C1, o.C2 - o.C1 + 1).
                Any(Function(c) If(Arkusz.DajKomorke(r, c)?.Zablokowana, True)))) Then Throw Blad("Komórka, którą próbujesz zmienić, znajduje się w chronionym arkuszu")
        End Sub

        Private Shared Function ElementTablicy(t As Array, i As Integer, j As Integer) As Object
            Dim d0 = If(t.Rank = 1, 1, t.GetLength(0)), d1 = t.GetLength(t.Rank - 1)
            If d0 = 1 Then i = 0
            If d1 = 1 Then j = 0
            If i >= d0 OrElse j >= d1 Then Return New ErrorWrapper(BladNA)
            Return If(t.Rank = 1, t.GetValue(t.GetLowerBound(0) + j), t.GetValue(t.GetLowerBound(0) + i, t.GetLowerBound(1) + j))
        End Function

        ''' <summary>Content as typed: "=..." is a formula, "'..." text, a number in the given culture a Double.</summary>
        Private Shared Sub UstawTresc(k As Komorka, x As Object, kultura As CultureInfo)
            k.Formula = Nothing
            k.Wartosc = Nothing
            If x Is Nothing OrElse TypeOf x Is Reflection.Missing OrElse TypeOf x Is DBNull Then Return
            If TypeOf x Is ErrorWrapper Then
                k.Wartosc = DirectCast(x, ErrorWrapper).ErrorCode
            ElseIf TypeOf x Is String OrElse TypeOf x Is Char Then
                Dim s = CStr(x), d As Double
                If s.Length > 1 AndAlso s.StartsWith("=") Then
                    k.Formula = s
                ElseIf s.StartsWith("'") Then
                    k.Wartosc = s.Substring(1)
                ElseIf Double.TryParse(s, NumberStyles.Float, kultura, d) Then
                    k.Wartosc = d
                ElseIf s <> "" Then
                    k.Wartosc = s
                End If
            ElseIf TypeOf x Is Boolean OrElse TypeOf x Is Date OrElse TypeOf x IsNot IConvertible Then
                k.Wartosc = x
            Else
                k.Wartosc = Convert.ToDouble(x, CultureInfo.InvariantCulture)
            End If
        End Sub

        Private Shared Function Tekst(v As Object, kultura As CultureInfo) As String
            If v Is Nothing Then Return ""
            If TypeOf v Is Boolean Then Return If(CBool(v), "TRUE", "FALSE")
            If TypeOf v Is Integer Then Return If(CInt(v) = BladNA, "#N/A", If(CInt(v) = BladNazwy, "#NAME?", If(CInt(v) = BladRef, "#REF!", "#VALUE!")))
            Return Convert.ToString(v, kultura)
        End Function

        Private Shared Function FormulaKomorki(k As Komorka, kultura As CultureInfo) As String
            If k Is Nothing Then Return ""
            Return If(k.Formula, Tekst(k.Wartosc, kultura))
        End Function

        Public Property Value As Object
            Get
                Return Tablica(Function(k) k?.Wartosc)
            End Get
            Set(v As Object)
                Wpisz(v, Sub(k, x) UstawTresc(k, x, CultureInfo.CurrentCulture))
            End Set
        End Property

        Public ReadOnly Property Text As Object
            Get
                Return Wspolna(Function(k) Tekst(k?.Wartosc, CultureInfo.CurrentCulture))
            End Get
        End Property

        Public Property Formula As Object
            Get
                Return Tablica(Function(k) FormulaKomorki(k, CultureInfo.InvariantCulture))
            End Get
            Set(v As Object)
                Wpisz(v, Sub(k, x) UstawTresc(k, x, CultureInfo.InvariantCulture))
            End Set
        End Property

        Public Property FormulaLocal As Object
            Get
                Return Tablica(Function(k) FormulaKomorki(k, CultureInfo.CurrentCulture))
            End Get
            Set(v As Object)
                Wpisz(v, Sub(k, x) UstawTresc(k, x, CultureInfo.CurrentCulture))
            End Set
        End Property

        Public ReadOnly Property HasFormula As Object
            Get
                Return Wspolna(Function(k) k?.Formula IsNot Nothing)
            End Get
        End Property

        Public Property NumberFormat As Object
            Get
                Return Wspolna(Function(k) If(k?.Format, "General"))
            End Get
            Set(v As Object)
                Wpisz(v, Sub(k, x) k.Format = If(CStr(x), "General"), False)
            End Set
        End Property

        Public Property Locked As Object
            Get
                Return Wspolna(Function(k) If(k?.Zablokowana, True))
            End Get
            Set(v As Object)
                Wpisz(v, Sub(k, x) k.Zablokowana = CBool(x), False)
            End Set
        End Property

        Public ReadOnly Property Interior As Interior
            Get
                Return New Interior(Me)
            End Get
        End Property

        Public ReadOnly Property Borders As Borders
            Get
                Return New Borders(Me)
            End Get
        End Property

        Public ReadOnly Property Errors As Errors
            Get
                Return New Errors(Me)
            End Get
        End Property

        Public ReadOnly Property FormatConditions As FormatConditions
            Get
                Dim klucz = Adres(True, True, False, False)
                If Not Arkusz.Formatowania.ContainsKey(klucz) Then Arkusz.Formatowania(klucz) = New FormatConditions()
                Return Arkusz.Formatowania(klucz)
            End Get
        End Property

        ' ---- rows and columns ----

        ''' <summary>The rows (True) or columns the range stands for; other ranges have none.</summary>
        Private Function Pasma(ByRef wiersze As Boolean) As IEnumerable(Of Integer)
            Dim o = Pierwszy
            wiersze = Tryb = 1 OrElse (Tryb = 0 AndAlso o.CaleWiersze)
            If wiersze Then Return Enumerable.Range(o.R1, o.R2 - o.R1 + 1)
            If Tryb = 2 OrElse o.CaleKolumny Then Return Enumerable.Range(o.C1, o.C2 - o.C1 + 1)
            Throw Blad("Zakres nie obejmuje całych wierszy ani kolumn")
        End Function

        Public Property Hidden As Object
            Get
                Dim w As Boolean
                Dim stany = Pasma(w).Select(Function(n) If(Arkusz.DajPasmo(w, n)?.Ukryte, False)).Distinct().ToList()
                Return If(stany.Count = 1, CObj(stany(0)), Nothing)
            End Get
            Set(v As Object)
                Dim w As Boolean
                For Each n In Pasma(w)
                    Arkusz.DajPasmo(w, n, True).Ukryte = CBool(v)
                Next
                Arkusz.Skoroszyt.Saved = False
            End Set
        End Property

        Public ReadOnly Property OutlineLevel As Object
            Get
                Dim w As Boolean
                Dim n = Pasma(w).First()
                Return CDbl(If(Arkusz.DajPasmo(w, n)?.Poziom, 1))
            End Get
        End Property

        Public Sub Ungroup()
            Dim w As Boolean
            Dim grupy = Pasma(w).Select(Function(n) Arkusz.DajPasmo(w, n)).Where(Function(p) p IsNot Nothing AndAlso p.Poziom > 1).ToList()
            If grupy.Count = 0 Then Throw Blad("Nie można rozgrupować")
            grupy.ForEach(Sub(p) p.Poziom -= 1)
        End Sub

        ''' <summary>Column width in characters from the longest text of each column.</summary>
        Public Sub AutoFit()
            Dim w As Boolean
            For Each n In Pasma(w).ToList()
                If w Then Continue For
                Dim kol = n
                Dim dlugosci = Arkusz.Komorki.Where(Function(p) Excel.Worksheet.Pozycja(p.Key).Item2 = kol).Select(Function(p) Tekst(p.Value.Wartosc, CultureInfo.CurrentCulture).Length)
                Arkusz.DajPasmo(False, n, True).Szerokosc = If(dlugosci.Any(), dlugosci.Max() + 1, 8.43)
            Next
        End Sub

        ''' <summary>Insert(Shift, CopyOrigin): whole rows or columns, else cells shifted down (-4121) or right.</summary>
        Public Sub Insert(ParamArray a() As Object)
            Przesun(1, a, -4121)
        End Sub

        ''' <summary>Delete(Shift): whole rows or columns, else cells shifted up (-4162) or left.</summary>
        Public Sub Delete(ParamArray a() As Object)
            Przesun(-1, a, -4162)
        End Sub

        Private Sub Przesun(znak As Integer, a() As Object, wPionie As Integer)
            Dim o = Pierwszy
            Dim wiersze = If(Tryb = 1 OrElse o.CaleWiersze, True, If(Tryb = 2 OrElse o.CaleKolumny, False,
                If(Dany(a, 0), CInt(a(0)) = wPionie, o.C2 - o.C1 >= o.R2 - o.R1)))
            If wiersze Then
                Arkusz.Przesun(True, o.R1, znak * (o.R2 - o.R1 + 1), o.C1, o.C2)
            Else
                Arkusz.Przesun(False, o.C1, znak * (o.C2 - o.C1 + 1), o.R1, o.R2)
            End If
            App.Zdarzenia.Wywolaj(1564, Arkusz, Me)
        End Sub

        ''' <summary>Keeps the content of the first cell of each area, as Excel does.</summary>
        Public Sub Merge(ParamArray a() As Object)
            For Each o In Obszary
                Dim pierwsza = o
                Nowy(o).Wpisz(Nothing, Sub(k, x) If k IsNot Arkusz.DajKomorke(pierwsza.R1, pierwsza.C1) Then UstawTresc(k, Nothing, Nothing))
            Next
        End Sub

        ' ---- selection, clipboard ----

        Private Sub SprawdzAktywny()
            If App.Aktywny IsNot Arkusz.Skoroszyt OrElse Arkusz.Skoroszyt.Aktywny IsNot Arkusz Then Throw Blad("Arkusz zakresu nie jest aktywny")
        End Sub

        Public Sub [Select]()
            SprawdzAktywny()
            Arkusz.Zaznaczenie = Cells
            Arkusz.AktywnaKomorka = Komorka(Row, Column)
            App.Zdarzenia.Wywolaj(1558, Arkusz, Arkusz.Zaznaczenie)
        End Sub

        ''' <summary>A cell inside the selection becomes the active cell; anything else is selected.</summary>
        Public Sub Activate()
            SprawdzAktywny()
            If Count = 1 AndAlso Arkusz.Zaznaczenie.Obszary.Any(Function(o) o.Zawiera(Row, Column)) Then
                Arkusz.AktywnaKomorka = Komorka(Row, Column)
            Else
                [Select]()
            End If
        End Sub

        ''' <summary>Copy(Destination): pastes everything there, or puts the range on the clipboard.</summary>
        Public Sub Copy(ParamArray a() As Object)
            If Dany(a, 0) Then DirectCast(a(0), Range).Wklej(Me, -4104) Else App.Schowek = Me
        End Sub

        ''' <summary>PasteSpecial(Paste, Operation, SkipBlanks, Transpose): all (-4104), values (-4163), formulas (-4123), formats (-4122).</summary>
        Public Sub PasteSpecial(ParamArray a() As Object)
            If App.Schowek Is Nothing Then Throw Blad("Schowek jest pusty")
            Wklej(App.Schowek, CInt(Arg(a, 0, -4104)))
        End Sub

        Friend Sub Wklej(z As Range, typ As Integer)
            Dim s = z.Pierwszy, d = Pierwszy
            Dim cel = Nowy(New Obszar(d.R1, d.C1, d.R1 + s.R2 - s.R1, d.C1 + s.C2 - s.C1))
            cel.SprawdzOchrone()
            For r = 0 To s.R2 - s.R1
                For c = 0 To s.C2 - s.C1
                    Dim zk = If(z.Arkusz.DajKomorke(s.R1 + r, s.C1 + c), New Komorka())
                    Dim k = Arkusz.DajKomorke(d.R1 + r, d.C1 + c, True)
                    If typ = -4104 OrElse typ = -4122 Then
                        k.Format = zk.Format : k.KolorIndeks = zk.KolorIndeks : k.Kolor = zk.Kolor : k.Zablokowana = zk.Zablokowana
                        k.RamkaKolor = zk.RamkaKolor : k.RamkaStyl = zk.RamkaStyl
                    End If
                    If typ <> -4122 Then
                        k.Wartosc = zk.Wartosc
                        k.Formula = If(typ = -4163, Nothing, zk.Formula)
                    End If
                Next
            Next
            Arkusz.Skoroszyt.Saved = False
            If typ <> -4122 Then App.Zdarzenia.Wywolaj(1564, Arkusz, cel)
        End Sub

        ' ---- pivot tables ----

        ''' <summary>The pivot table holding the first cell; Excel fails outside one.</summary>
        Public ReadOnly Property PivotTable As PivotTable
            Get
                Dim t = Arkusz.Tabele.Lista.Cast(Of PivotTable)().FirstOrDefault(Function(x) x.Zawiera(Row, Column))
                If t Is Nothing Then Throw Blad("Komórka nie należy do tabeli przestawnej")
                Return t
            End Get
        End Property

        Public ReadOnly Property LocationInTable As Integer
            Get
                Return PivotTable.Miejsce(Row, Column).Item1
            End Get
        End Property

        ''' <summary>The item the first cell shows (for a data cell, its measure).</summary>
        Public ReadOnly Property PivotItem As PivotItem
            Get
                Dim e = PivotTable.Miejsce(Row, Column).Item2
                If e Is Nothing Then Throw Blad("Komórka nie zawiera elementu tabeli przestawnej")
                Return e
            End Get
        End Property

        Public ReadOnly Property PivotField As PivotField
            Get
                Return PivotItem.Pole
            End Get
        End Property

        ''' <summary>Excel opens its Function Arguments dialog here; that dialog of the host is not rebuilt in this stand-in, so nothing happens.</summary>
        Public Sub FunctionWizard()
        End Sub

        ' ---- search ----

        ''' <summary>Type: constants 2 (Value: numbers 1, text 2, logical 4, errors 16), formulas -4123, blanks 4, last cell 11, visible 12.</summary>
        Public Function SpecialCells(ParamArray a() As Object) As Range
            Dim typ = CInt(a(0)), rodzaje = CInt(Arg(a, 1, 23))
            Dim u = Arkusz.UsedRange.Pierwszy
            If typ = 11 Then Return Komorka(u.R2, u.C2)
            If Not {2, -4123, 4, 12}.Contains(typ) Then Throw Blad("Nie znaleziono komórek")
            Dim poz = New List(Of Tuple(Of Integer, Integer))
            For Each o In Obszary
                For r = Math.Max(o.R1, u.R1) To Math.Min(o.R2, u.R2)
                    For c = Math.Max(o.C1, u.C1) To Math.Min(o.C2, u.C2)
                        Dim k = Arkusz.DajKomorke(r, c)
                        Dim v = k?.Wartosc
                        Dim rodzaj = If(TypeOf v Is String, 2, If(TypeOf v Is Boolean, 4, If(TypeOf v Is Integer, 16, 1)))
                        Dim pasuje = If(typ = 2, v IsNot Nothing AndAlso (rodzaje And rodzaj) <> 0,
                                     If(typ = -4123, k?.Formula IsNot Nothing,
                                     If(typ = 4, v Is Nothing AndAlso k?.Formula Is Nothing,
                                     Not If(Arkusz.DajPasmo(True, r)?.Ukryte, False) AndAlso Not If(Arkusz.DajPasmo(False, c)?.Ukryte, False))))
                        If pasuje Then poz.Add(Tuple.Create(r, c))
                    Next
                Next
            Next
            If poz.Count = 0 Then Throw Blad("Nie znaleziono komórek")
            Return New Range(Arkusz, Prostokaty(poz))
        End Function

        ''' <summary>Cells joined into runs along rows, and runs of equal span on consecutive rows into rectangles.</summary>
        Private Shared Function Prostokaty(poz As IEnumerable(Of Tuple(Of Integer, Integer))) As List(Of Obszar)
            Dim wynik = New List(Of Obszar)
            For Each wiersz In poz.GroupBy(Function(p) p.Item1).OrderBy(Function(g) g.Key)
                Dim kol = wiersz.Select(Function(p) p.Item2).Distinct().OrderBy(Function(c) c).ToList()
                Dim i = 0
                While i < kol.Count
                    Dim j = i
                    While j + 1 < kol.Count AndAlso kol(j + 1) = kol(j) + 1
                        j += 1
                    End While
                    Dim r = wiersz.Key, c1 = kol(i), c2 = kol(j)
                    Dim nad = wynik.FindIndex(Function(o) o.R2 = r - 1 AndAlso o.C1 = c1 AndAlso o.C2 = c2)
                    If nad >= 0 Then wynik(nad) = New Obszar(wynik(nad).R1, c1, r, c2) Else wynik.Add(New Obszar(r, c1, r, c2))
                    i = j + 1
                End While
            Next
            Return wynik
        End Function

        ''' <summary>Cells of the sheet whose formula refers to a cell of this range (no formula engine: references read from the text).</summary>
        Public ReadOnly Property DirectDependents As Range
            Get
                Dim poz = New List(Of Tuple(Of Integer, Integer))
                For Each para In Arkusz.Komorki.Where(Function(p) p.Value.Formula IsNot Nothing)
                    Dim f = Regex.Replace(para.Value.Formula, """[^""]*""", """""")
                    If RxOdwolanie.Matches(f).Cast(Of Match)().Select(Function(m) ZTekstu(Arkusz.Skoroszyt, m.Value, Arkusz, False)).
                        Any(Function(z) z IsNot Nothing AndAlso z.Arkusz Is Arkusz AndAlso Obszary.Any(Function(o) Przecina(o, z.Pierwszy))) Then poz.Add(Excel.Worksheet.Pozycja(para.Key))
                Next
                If poz.Count = 0 Then Throw Blad("Nie znaleziono komórek")
                Return New Range(Arkusz, Prostokaty(poz))
            End Get
        End Property

        Private Shared Function Przecina(a As Obszar, b As Obszar) As Boolean
            Return a.R1 <= b.R2 AndAlso b.R1 <= a.R2 AndAlso a.C1 <= b.C2 AndAlso b.C1 <= a.C2
        End Function

        ''' <summary>Find(What, After, LookIn, LookAt, SearchOrder, SearchDirection, MatchCase, ...); omitted settings keep the last ones, as in Excel.</summary>
        Public Function Find(ParamArray a() As Object) As Range
            Dim ust = New Object(8) {}
            For i = 0 To 8
                ust(i) = If(Dany(a, i), a(i), If(i = 1 OrElse App.Szukane Is Nothing, Nothing, App.Szukane(i)))
            Next
            App.Szukane = ust
            Return Szukaj(ust, TryCast(ust(1), Range), CInt(If(ust(5), 1)) = 2)
        End Function

        Public Function FindNext(ParamArray a() As Object) As Range
            Return Szukaj(App.Szukane, TryCast(Arg(a, 0), Range), False)
        End Function

        Private Function Szukaj(ust() As Object, po As Range, wstecz As Boolean) As Range
            Dim co = CStr(ust(0))
            Dim wFormulach = CInt(If(ust(2), -4123)) = -4123, calosc = CInt(If(ust(3), 2)) = 1, kolumnami = CInt(If(ust(4), 1)) = 2
            Dim porownanie = If(CBool(If(ust(6), False)), StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase)
            Dim klucz = Function(r As Integer, c As Integer) If(kolumnami, CLng(c) * (Excel.Worksheet.MaxW + 1) + r, CLng(r) * (Excel.Worksheet.MaxK + 1) + c)
            Dim trafienia = (From para In Arkusz.Komorki
                             Let p = Excel.Worksheet.Pozycja(para.Key)
                             Let t = If(wFormulach, FormulaKomorki(para.Value, CultureInfo.CurrentCulture), Tekst(para.Value.Wartosc, CultureInfo.CurrentCulture))
                             Where Obszary.Any(Function(o) o.Zawiera(p.Item1, p.Item2)) AndAlso t <> "" AndAlso
                                 If(calosc, String.Equals(t, co, porownanie), t.IndexOf(co, porownanie) >= 0)
                             Order By klucz(p.Item1, p.Item2)
                             Select p).ToList()
            If trafienia.Count = 0 Then Return Nothing
            Dim start = If(po, Komorka(Row, Column))
            Dim s = klucz(start.Row, start.Column)
            Dim wynik = If(wstecz, trafienia.LastOrDefault(Function(p) klucz(p.Item1, p.Item2) < s), trafienia.FirstOrDefault(Function(p) klucz(p.Item1, p.Item2) > s))
            If wynik Is Nothing Then wynik = If(wstecz, trafienia.Last(), trafienia.First())
            Return Komorka(wynik.Item1, wynik.Item2)
        End Function

        ''' <summary>No formula engine: nothing to recalculate.</summary>
        Public Sub Calculate()
        End Sub

        Public Sub Dirty()
        End Sub
    End Class

    Public Class Interior
        Private ReadOnly _zakres As Range
        ''' <summary>Excel's default palette (ColorIndex 1..56) as RGB.</summary>
        Private Shared ReadOnly Paleta As Integer() = {&H0, &HFFFFFF, &HFF0000, &HFF00, &HFF, &HFFFF00, &HFF00FF, &HFFFF, &H800000, &H8000, &H80,
            &H808000, &H800080, &H8080, &HC0C0C0, &H808080, &H9999FF, &H993366, &HFFFFCC, &HCCFFFF, &H660066, &HFF8080, &H66CC, &HCCCCFF,
            &H80, &HFF00FF, &HFFFF00, &HFFFF, &H800080, &H800000, &H8080, &HFF, &HCCFF, &HCCFFFF, &HCCFFCC, &HFFFF99, &H99CCFF, &HFF99CC,
            &HCC99FF, &HFFCC99, &H3366FF, &H33CCCC, &H99CC00, &HFFCC00, &HFF9900, &HFF6600, &H666699, &H969696, &H3366, &H339966, &H3300,
            &H333300, &H993300, &H993366, &H333399, &H333333}

        Friend Sub New(zakres As Range)
            _zakres = zakres
        End Sub

        ''' <summary>Excel's Color is BGR.</summary>
        Private Shared Function Bgr(rgb As Integer) As Integer
            Return ((rgb And &HFF) << 16) Or (rgb And &HFF00) Or ((rgb >> 16) And &HFF)
        End Function

        Public Property ColorIndex As Object
            Get
                Return _zakres.Wspolna(Function(k) If(k?.KolorIndeks, -4142))
            End Get
            Set(v As Object)
                Dim i = CInt(v)
                _zakres.Wpisz(Nothing, Sub(k, x)
                                           k.KolorIndeks = If(i >= 1 AndAlso i <= 56, i, -4142)
                                           k.Kolor = If(i >= 1 AndAlso i <= 56, Bgr(Paleta(i - 1)), 16777215)
                                       End Sub, False)
            End Set
        End Property

        ''' <summary>A colour set directly gets the nearest palette index.</summary>
        Public Property Color As Object
            Get
                Return _zakres.Wspolna(Function(k) If(k?.Kolor, 16777215))
            End Get
            Set(v As Object)
                Dim kolor = CInt(v)
                Dim odleglosc = Function(p As Integer) Enumerable.Range(0, 3).Sum(Function(b) ((Bgr(p) >> (8 * b) And 255) - (kolor >> (8 * b) And 255)) ^ 2)
                Dim indeks = Enumerable.Range(1, 56).OrderBy(Function(i) odleglosc(Paleta(i - 1))).First()
                _zakres.Wpisz(Nothing, Sub(k, x)
                                           k.Kolor = kolor
                                           k.KolorIndeks = indeks
                                       End Sub, False)
            End Set
        End Property
    End Class

    Public Class Borders
        Private ReadOnly _zakres As Range

        Friend Sub New(zakres As Range)
            _zakres = zakres
        End Sub

        Public Property ColorIndex As Object
            Get
                Return _zakres.Wspolna(Function(k) If(k?.RamkaKolor, -4142))
            End Get
            Set(v As Object)
                _zakres.Wpisz(Nothing, Sub(k, x) k.RamkaKolor = CInt(v), False)
            End Set
        End Property

        Public Property LineStyle As Object
            Get
                Return _zakres.Wspolna(Function(k) If(k?.RamkaStyl, -4142))
            End Get
            Set(v As Object)
                _zakres.Wpisz(Nothing, Sub(k, x) k.RamkaStyl = CInt(v), False)
            End Set
        End Property
    End Class

    ''' <summary>Error checks of the first cell; only 3 (number stored as text) is checked.</summary>
    Public Class Errors
        Private ReadOnly _zakres As Range

        Friend Sub New(zakres As Range)
            _zakres = zakres
        End Sub

        Public ReadOnly Property Item(ParamArray a() As Object) As ErrorCheck
            Get
                Dim v = _zakres.Arkusz.DajKomorke(_zakres.Row, _zakres.Column)?.Wartosc
                Dim d As Double
                Return New ErrorCheck(CInt(a(0)) = 3 AndAlso TypeOf v Is String AndAlso Double.TryParse(CStr(v), NumberStyles.Float, CultureInfo.CurrentCulture, d))
            End Get
        End Property
    End Class

    Public Class ErrorCheck
        Friend Sub New(wartosc As Boolean)
            Value = wartosc
        End Sub

        Public ReadOnly Property Value As Boolean
    End Class

    Public Class FormatConditions
        Inherits Kolekcja

        Public Sub Delete()
            Lista.Clear()
        End Sub

        Public Function AddIconSetCondition() As IconSetCondition
            Dim w = New IconSetCondition()
            Lista.Add(w)
            Return w
        End Function
    End Class

    Public Class IconSetCondition
        Public Property IconSet As Object
        Public ReadOnly Property IconCriteria As New Kolekcja(Enumerable.Range(1, 3).Select(Function(i) CObj(New IconCriterion())))
    End Class

    Public Class IconCriterion
        Public Property Type As Object
        Public Property [Operator] As Object
        Public Property Value As Object
    End Class

End Namespace
