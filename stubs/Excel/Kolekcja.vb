' Stand-in for Excel: shared helpers and the collection base of the in-memory object model.
' Callers reach members by name (Type.InvokeMember), so optional arguments arrive as ParamArray
' and values as Object.
Imports System.Reflection
Imports System.Runtime.InteropServices

Namespace Excel

    Friend Module Wspolne
        Friend Const BladNA As Integer = -2146826246
        Friend Const BladNazwy As Integer = -2146826259
        Friend Const BladRef As Integer = -2146826265

        ''' <summary>Argument i was given (not omitted, Nothing or Missing).</summary>
        Friend Function Dany(a() As Object, i As Integer) As Boolean
            Return a IsNot Nothing AndAlso i < a.Length AndAlso a(i) IsNot Nothing AndAlso Not TypeOf a(i) Is Missing
        End Function

        Friend Function Arg(a() As Object, i As Integer, Optional domyslny As Object = Nothing) As Object
            Return If(Dany(a, i), a(i), domyslny)
        End Function

        ''' <summary>The error Excel raises through automation (0x800A03EC).</summary>
        Friend Function Blad(opis As String) As COMException
            Return New COMException(opis, &H800A03EC)
        End Function
    End Module

    ''' <summary>Element whose Name selects it in its collection.</summary>
    Friend Interface INazwa
        ReadOnly Property Nazwa As String
    End Interface

    ''' <summary>Item reached as a method (InvokeMember with InvokeMethod).</summary>
    Public Class ItemJakoMetoda
        Public Function Item(ParamArray a() As Object) As Object
            Return DirectCast(Me, Kolekcja).Element(a)
        End Function
    End Class

    ''' <summary>1-based collection; Item is a property and, through the base class, a method too.</summary>
    Public Class Kolekcja
        Inherits ItemJakoMetoda
        Friend ReadOnly Lista As New List(Of Object)

        Friend Sub New(Optional elementy As IEnumerable(Of Object) = Nothing)
            If elementy IsNot Nothing Then Lista.AddRange(elementy)
        End Sub

        Public Shadows ReadOnly Property Item(ParamArray a() As Object) As Object
            Get
                Return Element(a)
            End Get
        End Property

        Public ReadOnly Property Count As Integer
            Get
                Return Lista.Count
            End Get
        End Property

        Friend Overridable Function Element(a() As Object) As Object
            Dim i = Arg(a, 0)
            If TypeOf i Is String Then
                Dim o = Znajdz(CStr(i))
                If o Is Nothing Then Throw Blad("Nie ma elementu " & CStr(i))
                Return o
            End If
            Dim n = CInt(i)
            If n < 1 OrElse n > Lista.Count Then Throw New COMException("Nieprawidłowy indeks", &H8002000B)
            Return Lista(n - 1)
        End Function

        Friend Function Znajdz(nazwa As String) As Object
            Return Lista.FirstOrDefault(Function(o) String.Equals(DirectCast(o, INazwa).Nazwa, nazwa, StringComparison.OrdinalIgnoreCase))
        End Function
    End Class

End Namespace
