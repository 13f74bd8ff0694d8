' Stand-in for Excel: the Application object, its settings, add-ins and the connection points
' through which Excel raises events on advised sinks (by the DISPID of the sink's method).
Imports System.Globalization
Imports System.Reflection
Imports System.Runtime.InteropServices
Imports System.Runtime.InteropServices.ComTypes

Namespace Excel

    <ComVisible(True), ProgId("Excel.Application")>
    Public Class Application
        Implements IConnectionPointContainer

        Friend ReadOnly Zdarzenia As PunktPolaczenia
        Friend ReadOnly Skoroszyty As Workbooks
        Friend Aktywny As Workbook
        Friend Schowek As Range
        Friend Szukane As Object()
        Private ReadOnly _paski As CommandBars
        Private ReadOnly _dodatki As New AddIns()
        Private ReadOnly _klawisze As New Dictionary(Of String, String)
        Private _obliczanie As Integer = -4105

        Public Sub New()
            Zdarzenia = New PunktPolaczenia(Me, New Guid("00024413-0000-0000-C000-000000000046"))
            Skoroszyty = New Workbooks(Me)
            _paski = New CommandBars()
        End Sub

        Public ReadOnly Property Version As String = "16.0"
        Public ReadOnly Property LanguageSettings As New LanguageSettings()
        Public Property DisplayAlerts As Boolean = True
        Public Property ScreenUpdating As Boolean = True
        Public Property CalculateBeforeSave As Boolean = True
        Public Property CalculationInterruptKey As Object = 2
        Public Property DefaultFilePath As String = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)
        Public Property Top As Double
        Public Property Left As Double
        Public Property Height As Double = 600
        Public Property Width As Double = 800
        Public Property WindowState As Object = -4143

        Public Property Calculation As Object
            Get
                Return _obliczanie
            End Get
            Set(value As Object)
                _obliczanie = CInt(value)
            End Set
        End Property

        Public ReadOnly Property Workbooks As Workbooks
            Get
                Return Skoroszyty
            End Get
        End Property

        Public ReadOnly Property CommandBars As CommandBars
            Get
                Return _paski
            End Get
        End Property

        Public ReadOnly Property AddIns As AddIns
            Get
                Return _dodatki
            End Get
        End Property

        Public ReadOnly Property ActiveWorkbook As Workbook
            Get
                Return Aktywny
            End Get
        End Property

        Public ReadOnly Property ActiveSheet As Object
            Get
                Return If(Aktywny Is Nothing, Nothing, Aktywny.Aktywny)
            End Get
        End Property

        Public ReadOnly Property Selection As Object
            Get
                Return If(Aktywny Is Nothing, Nothing, Aktywny.Aktywny.Zaznaczenie)
            End Get
        End Property

        Public ReadOnly Property ActiveCell As Object
            Get
                Return If(Aktywny Is Nothing, Nothing, Aktywny.Aktywny.AktywnaKomorka)
            End Get
        End Property

        ''' <summary>Cells of the active sheet.</summary>
        Public ReadOnly Property Cells(ParamArray a() As Object) As Object
            Get
                If Aktywny Is Nothing Then Throw Blad("Brak aktywnego arkusza")
                Return Aktywny.Aktywny.Cells(a)
            End Get
        End Property

        ''' <summary>Outside a worksheet function call Excel gives the #REF! error value.</summary>
        Public ReadOnly Property Caller(ParamArray a() As Object) As Object
            Get
                Return BladRef
            End Get
        End Property

        Public Sub OnKey(klawisz As Object, ParamArray procedura() As Object)
            _klawisze(CStr(klawisz)) = CStr(Arg(procedura, 0))
        End Sub

        Public Sub Calculate()
            Przelicz()
        End Sub

        Public Sub CalculateFull()
            Przelicz()
        End Sub

        Public Sub CalculateFullRebuild()
            Przelicz()
        End Sub

        ''' <summary>No formula engine: sheets holding formulas only report their calculation.</summary>
        Private Sub Przelicz()
            Dim cos = False
            For Each wb As Workbook In Skoroszyty.Lista.ToList()
                For Each ws As Worksheet In wb.Arkusze.Lista.ToList()
                    cos = ws.Przelicz() Or cos
                Next
            Next
            If cos Then Zdarzenia.Wywolaj(2612)
        End Sub

        Public Sub Quit()
            Skoroszyty.Close()
        End Sub

        Public Sub FindConnectionPoint(ByRef riid As Guid, ByRef ppCP As IConnectionPoint) Implements IConnectionPointContainer.FindConnectionPoint
            ppCP = Zdarzenia.Dla(riid)
        End Sub

        Public Sub EnumConnectionPoints(ByRef ppEnum As IEnumConnectionPoints) Implements IConnectionPointContainer.EnumConnectionPoints
            Throw New NotImplementedException()
        End Sub
    End Class

    Public Class LanguageSettings
        ''' <summary>Every language setting (UI, install, help) is the UI culture; invariant counts as en-US.</summary>
        Public ReadOnly Property LanguageID(ParamArray a() As Object) As Integer
            Get
                Dim lcid = CultureInfo.CurrentUICulture.LCID
                Return If(lcid = CultureInfo.InvariantCulture.LCID, 1033, lcid)
            End Get
        End Property
    End Class

    Public Class AddIns
        Inherits Kolekcja

        Public Function Add(nazwa As Object, ParamArray a() As Object) As AddIn
            Dim d = DirectCast(Znajdz(CStr(nazwa)), AddIn)
            If d Is Nothing Then
                d = New AddIn(CStr(nazwa))
                Lista.Add(d)
            End If
            Return d
        End Function
    End Class

    Public Class AddIn
        Implements INazwa

        Friend Sub New(nazwa As String)
            Name = nazwa
        End Sub

        Public ReadOnly Property Name As String
        Public Property Installed As Boolean

        Private ReadOnly Property Nazwa As String Implements INazwa.Nazwa
            Get
                Return Name
            End Get
        End Property
    End Class

    ''' <summary>
    ''' One event interface of one source. Advise keeps the sink; an event calls the sink's method
    ''' that carries the event's DISPID on the interface with this point's IID, as Excel does through
    ''' IDispatch. Ref arguments (Cancel) come back in the argument array. A cookie is unique among
    ''' all points and any point takes it back: the add-in keeps the cookies of all its command-bar
    ''' controls of one kind with one of their points.
    ''' </summary>
    Public Class PunktPolaczenia
        Implements IConnectionPoint

        Private ReadOnly _zrodlo As IConnectionPointContainer
        Private ReadOnly _iid As Guid
        Private ReadOnly _ujscia As New Dictionary(Of Integer, Object)
        Private Shared ReadOnly _punkty As New Dictionary(Of Integer, PunktPolaczenia)
        Private Shared _kolejny As Integer

        Friend Sub New(zrodlo As IConnectionPointContainer, iid As Guid)
            _zrodlo = zrodlo
            _iid = iid
        End Sub

        Friend Function Dla(iid As Guid) As IConnectionPoint
            If iid <> _iid Then Throw New COMException("CONNECT_E_NOCONNECTION", &H80040200)
            Return Me
        End Function

        Friend Function Wywolaj(dispId As Integer, ParamArray args() As Object) As Object()
            For Each ujscie In _ujscia.Values.ToList()
                Dim metoda = ujscie.GetType().GetInterfaces().Where(Function(t) t.GUID = _iid).
                    SelectMany(Function(t) t.GetMethods()).
                    FirstOrDefault(Function(m) m.GetCustomAttributes(GetType(DispIdAttribute), False).
                        Cast(Of DispIdAttribute)().Any(Function(d) d.Value = dispId))
                Try
                    If metoda IsNot Nothing Then metoda.Invoke(ujscie, args)
                Catch ex As TargetInvocationException
                    ' Excel ignores what a sink returns or throws.
                    Trace.WriteLine(ex.InnerException)
                End Try
            Next
            Return args
        End Function

        Public Sub Advise(pUnkSink As Object, ByRef pdwCookie As Integer) Implements IConnectionPoint.Advise
            SyncLock _punkty
                _kolejny += 1
                _ujscia(_kolejny) = pUnkSink
                _punkty(_kolejny) = Me
                pdwCookie = _kolejny
            End SyncLock
        End Sub

        Public Sub Unadvise(dwCookie As Integer) Implements IConnectionPoint.Unadvise
            SyncLock _punkty
                Dim punkt As PunktPolaczenia = Nothing
                If Not _punkty.TryGetValue(dwCookie, punkt) Then Throw New COMException("CONNECT_E_NOCONNECTION", &H80040200)
                punkt._ujscia.Remove(dwCookie)
                _punkty.Remove(dwCookie)
            End SyncLock
        End Sub

        Public Sub GetConnectionInterface(ByRef pIID As Guid) Implements IConnectionPoint.GetConnectionInterface
            pIID = _iid
        End Sub

        Public Sub GetConnectionPointContainer(ByRef ppCPC As IConnectionPointContainer) Implements IConnectionPoint.GetConnectionPointContainer
            ppCPC = _zrodlo
        End Sub

        Public Sub EnumConnections(ByRef ppEnum As IEnumConnections) Implements IConnectionPoint.EnumConnections
            Throw New NotImplementedException()
        End Sub
    End Class

End Namespace
