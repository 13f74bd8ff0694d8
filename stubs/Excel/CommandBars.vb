' Stand-in for Excel: command bars (menus, context menus, toolbars) keep their controls. A control
' raises Click (button) or Change (list) on its advised sinks when it is executed, as Office does
' when the user uses it.
Imports System.Runtime.InteropServices
Imports System.Runtime.InteropServices.ComTypes

Namespace Excel

    Public Class CommandBars
        Inherits Kolekcja

        ''' <summary>The built-in bars the add-in uses; File > New (Id 18) is enabled while no cell is being edited.</summary>
        Friend Sub New()
            Dim menu = New CommandBar("Worksheet Menu Bar")
            Dim plik = menu.Controls.Add(10, 30002)
            plik.Caption = "&File"
            plik.Controls.Add(1, 18).Caption = "&New..."
            Lista.AddRange({menu, New CommandBar("Cell"), New CommandBar("PivotTable Context Menu")})
        End Sub

        ''' <summary>Add(Name, Position, MenuBar, Temporary).</summary>
        Public Function Add(ParamArray a() As Object) As CommandBar
            Dim nazwa = CStr(Arg(a, 0, "Custom " & (Lista.Count + 1)))
            If Znajdz(nazwa) IsNot Nothing Then Throw Blad("Pasek " & nazwa & " już istnieje")
            Dim pasek = New CommandBar(nazwa) With {.Position = CInt(Arg(a, 1, 1)), .Wlasciciel = Me}
            Lista.Add(pasek)
            Return pasek
        End Function

        Public Function FindControl(ParamArray a() As Object) As CommandBarControl
            Return Lista.Cast(Of CommandBar)().Select(Function(p) p.FindControl(a)).FirstOrDefault(Function(k) k IsNot Nothing)
        End Function
    End Class

    Public Class CommandBar
        Implements INazwa

        Friend Sub New(nazwa As String)
            Name = nazwa
            Controls = New CommandBarControls(Me)
        End Sub

        Friend Wlasciciel As CommandBars
        Public ReadOnly Property Name As String
        Public ReadOnly Property Controls As CommandBarControls
        Public Property Visible As Boolean
        Public Property Position As Object

        ''' <summary>FindControl(Type, Id, Tag, Visible, Recursive): the first control matching every criterion given.</summary>
        Public Function FindControl(ParamArray a() As Object) As CommandBarControl
            Return Controls.Szukaj(a, CBool(Arg(a, 4, False))).FirstOrDefault()
        End Function

        ''' <summary>Only bars added by Add can be deleted.</summary>
        Public Sub Delete()
            If Wlasciciel Is Nothing Then Throw Blad("Nie można usunąć wbudowanego paska")
            Wlasciciel.Lista.Remove(Me)
        End Sub

        Private ReadOnly Property Nazwa As String Implements INazwa.Nazwa
            Get
                Return Name
            End Get
        End Property
    End Class

    Public Class CommandBarControls
        Inherits Kolekcja
        Private ReadOnly _rodzic As Object

        Friend Sub New(rodzic As Object)
            _rodzic = rodzic
        End Sub

        Public ReadOnly Property Parent As Object
            Get
                Return _rodzic
            End Get
        End Property

        ''' <summary>Add(Type, Id, Parameter, Before, Temporary); Type 1 button, 2 edit, 3 drop-down, 4 combo box, 10 popup.</summary>
        Public Function Add(ParamArray a() As Object) As CommandBarControl
            Dim k = New CommandBarControl(Me, CInt(Arg(a, 0, 1)), CInt(Arg(a, 1, 1)))
            Lista.Insert(If(Dany(a, 3), Math.Min(Math.Max(CInt(a(3)), 1), Lista.Count + 1) - 1, Lista.Count), k)
            Return k
        End Function

        Friend Iterator Function Szukaj(a() As Object, wglab As Boolean) As IEnumerable(Of CommandBarControl)
            For Each k As CommandBarControl In Lista
                If (Not Dany(a, 0) OrElse k.Type = CInt(a(0))) AndAlso (Not Dany(a, 1) OrElse k.Id = CInt(a(1))) AndAlso
                   (Not Dany(a, 2) OrElse k.Tag = CStr(a(2))) AndAlso (Not CBool(Arg(a, 3, False)) OrElse k.Visible) Then Yield k
                If wglab AndAlso k.Type = 10 Then
                    For Each w In k.Controls.Szukaj(a, True)
                        Yield w
                    Next
                End If
            Next
        End Function
    End Class

    Public Class CommandBarControl
        Implements IConnectionPointContainer, INazwa

        Private ReadOnly _kolekcja As CommandBarControls
        Private ReadOnly _zdarzenia As PunktPolaczenia
        Private ReadOnly _lista As New List(Of String)
        Private _indeks As Integer

        Friend Sub New(kolekcja As CommandBarControls, typ As Integer, id As Integer)
            _kolekcja = kolekcja
            Type = typ
            Me.Id = id
            Controls = New CommandBarControls(Me)
            ' Buttons raise CommandBarButtonEvents, lists CommandBarComboBoxEvents.
            _zdarzenia = New PunktPolaczenia(Me, New Guid(If(typ >= 2 AndAlso typ <= 4, "000C0354", "000C0351") & "-0000-0000-C000-000000000046"))
        End Sub

        Public ReadOnly Property Type As Integer
        Public ReadOnly Property Id As Integer
        Public ReadOnly Property Controls As CommandBarControls
        Public Property Tag As String = ""
        Public Property Caption As String = ""
        Public Property TooltipText As String = ""
        Public Property Visible As Boolean = True
        Public Property Enabled As Boolean = True
        Public Property BeginGroup As Boolean
        Public Property Style As Object = 0

        Public ReadOnly Property Parent As Object
            Get
                Return _kolekcja.Parent
            End Get
        End Property

        Public ReadOnly Property Index As Integer
            Get
                Return _kolekcja.Lista.IndexOf(Me) + 1
            End Get
        End Property

        ' ---- lists (drop-down, combo box): ListIndex 0 is no item ----

        Public Sub AddItem(tekst As Object, ParamArray a() As Object)
            _lista.Insert(If(Dany(a, 0), CInt(a(0)) - 1, _lista.Count), CStr(tekst))
        End Sub

        Public Sub RemoveItem(indeks As Object)
            _lista.RemoveAt(CInt(indeks) - 1)
            If _indeks > _lista.Count Then _indeks = 0
        End Sub

        Public Sub Clear()
            _lista.Clear()
            _indeks = 0
        End Sub

        Public ReadOnly Property List(indeks As Object) As String
            Get
                Return _lista(CInt(indeks) - 1)
            End Get
        End Property

        Public Property ListIndex As Object
            Get
                Return _indeks
            End Get
            Set(v As Object)
                If CInt(v) < 0 OrElse CInt(v) > _lista.Count Then Throw Blad("Nieprawidłowy indeks listy")
                _indeks = CInt(v)
            End Set
        End Property

        Public Property Text As String
            Get
                Return If(_indeks > 0, _lista(_indeks - 1), "")
            End Get
            Set(v As String)
                _indeks = _lista.IndexOf(v) + 1
            End Set
        End Property

        ''' <summary>Does what using the control does: a button raises Click, a list Change.</summary>
        Public Sub Execute()
            If Type >= 2 AndAlso Type <= 4 Then
                _zdarzenia.Wywolaj(1, Me)
            Else
                _zdarzenia.Wywolaj(1, Me, False)
            End If
        End Sub

        Public Sub Delete(ParamArray a() As Object)
            _kolekcja.Lista.Remove(Me)
        End Sub

        Public Sub FindConnectionPoint(ByRef riid As Guid, ByRef ppCP As IConnectionPoint) Implements IConnectionPointContainer.FindConnectionPoint
            ppCP = _zdarzenia.Dla(riid)
        End Sub

        Public Sub EnumConnectionPoints(ByRef ppEnum As IEnumConnectionPoints) Implements IConnectionPointContainer.EnumConnectionPoints
            Throw New NotImplementedException()
        End Sub

        Private ReadOnly Property Nazwa As String Implements INazwa.Nazwa
            Get
                Return Caption
            End Get
        End Property
    End Class

End Namespace
