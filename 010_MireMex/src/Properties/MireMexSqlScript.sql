-- MireMex model store for SQL Server 2008+. UtworzSerwerDanych runs it on a connection to master,
-- one batch per GO line (lines end with CR LF). Procedures that reach a model database run their
-- statement there through <database>.sys.sp_executesql; names enter only through QUOTENAME.
CREATE DATABASE MireMex
GO
USE MireMex
GO
CREATE TABLE model (id int IDENTITY PRIMARY KEY, model_id int NULL, nazwa nvarchar(255) NOT NULL, nazwaSQL nvarchar(128) NOT NULL, opisUzytkownika nvarchar(max) NULL, opublikowany bit NOT NULL, kostkaOlap bit NOT NULL, dane nvarchar(max) NULL)
CREATE TABLE modelProjektImportu (id int IDENTITY PRIMARY KEY, model_id int NOT NULL, nazwa nvarchar(255) NULL, opis nvarchar(max) NULL, katalog nvarchar(max) NULL, dane nvarchar(max) NULL)
CREATE TABLE wspolnyWymiar (id int IDENTITY PRIMARY KEY, nazwa nvarchar(255) NOT NULL, opisUzytkownika nvarchar(max) NULL, wymiarCzasu bit NOT NULL, rodzajWymiaruCzasu int NOT NULL, wymiarCzasuOd datetime NULL, wymiarCzasuDo datetime NULL, dane nvarchar(max) NULL)
CREATE TABLE wspolnyWymiar_model (id int IDENTITY PRIMARY KEY, model_id int NOT NULL, wspolnyWymiar_id int NOT NULL)
CREATE TABLE wspolnyAtrybutWymiaru (id int IDENTITY PRIMARY KEY, wspolnyWymiar_id int NOT NULL, wspolnyAtrybutWymiaru_id int NULL, nazwa nvarchar(128) NOT NULL, typWartosci nvarchar(32) NOT NULL, dokladnoscWartosci int NOT NULL, opisUzytkownika nvarchar(255) NULL, ograniczWartosciDoZdefiniowanejListy bit NOT NULL, widocznyJakoWiecejPolWKostce bit NOT NULL)
GO
-- Finds a value of a dimension attribute (model table <atrybut> or shared MireMex table _ww_<atrybut>), adding it when
-- missing unless it must exist. A new value gets the permissions granted for all values (_wartosc_id = Int32.MinValue).
CREATE PROCEDURE ZapiszDaneModelu_PobierzIdentyfikatorPozycjiAtrybutuWymiaru @musiIstniec bit, @nazwaSQLBazyModelu nvarchar(128), @nazwaSQLAtrybutuWymiaru nvarchar(128), @wartoscAtrybutuWymiaru nvarchar(4000), @typWartosciAtrybutuWymiaru nvarchar(32), @wymiarWspolny bit, @modelPosiadaKontroleUprawnien bit, @int32MinValue int, @nazwaSQLNadrzednegoAtrybutuWymiaru nvarchar(128) = NULL, @identyfikatorNadrzednegAtrybutuWymiaru int = NULL
AS
DECLARE @id int, @s nvarchar(max), @p nvarchar(300) = QUOTENAME(N'_' + @nazwaSQLNadrzednegoAtrybutuWymiaru + N'_id'),
	@t nvarchar(300) = QUOTENAME(CASE @wymiarWspolny WHEN 1 THEN N'_ww_' ELSE N'' END + @nazwaSQLAtrybutuWymiaru),
	@e nvarchar(300) = QUOTENAME(CASE @wymiarWspolny WHEN 1 THEN N'MireMex' ELSE @nazwaSQLBazyModelu END) + N'.sys.sp_executesql'
IF @typWartosciAtrybutuWymiaru IN (N'twMoneta', N'twLiczbaZmiennoprzecinkowa') SET @wartoscAtrybutuWymiaru = REPLACE(@wartoscAtrybutuWymiaru, N',', N'.')
SET @s = N'SELECT TOP 1 @id = id FROM ' + @t + N' WHERE wartosc = @w' + ISNULL(N' AND ' + @p + N' = @pid', N'')
EXEC @e @s, N'@w nvarchar(4000), @pid int, @id int OUTPUT', @wartoscAtrybutuWymiaru, @identyfikatorNadrzednegAtrybutuWymiaru, @id OUTPUT
IF @id IS NULL AND @musiIstniec = 0
BEGIN
	SET @s = N'INSERT INTO ' + @t + N' (wartosc' + ISNULL(N', ' + @p, N'') + N') VALUES (@w' + CASE WHEN @p IS NULL THEN N'' ELSE N', @pid' END + N') SET @id = SCOPE_IDENTITY()'
	EXEC @e @s, N'@w nvarchar(4000), @pid int, @id int OUTPUT', @wartoscAtrybutuWymiaru, @identyfikatorNadrzednegAtrybutuWymiaru, @id OUTPUT
	SET @e = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
	IF @modelPosiadaKontroleUprawnien = 1
		EXEC @e N'INSERT INTO _uprawnienia_do_atrybutowWymiarow (_uprawnienia_grupa_id, _uprawnienia_atrybutWymiaru_id, _wartosc_id) SELECT daw._uprawnienia_grupa_id, daw._uprawnienia_atrybutWymiaru_id, @id FROM _uprawnienia_atrybutWymiaru aw JOIN _uprawnienia_do_atrybutowWymiarow daw ON aw.id = daw._uprawnienia_atrybutWymiaru_id WHERE aw.nazwa = @a AND daw._wartosc_id = @min',
			N'@id int, @a nvarchar(128), @min int', @id, @nazwaSQLAtrybutuWymiaru, @int32MinValue
END
SELECT ISNULL(@id, @int32MinValue)
GO
-- Id of a business model element of model _sz_<nazwaSQLModelu>; NULL when missing or, if asked, when it has children.
CREATE PROCEDURE ZapiszDaneModelu_PobierzIdentyfikatorObiektuModeluBiznesowego @nazwaSQLModelu nvarchar(124), @wartoscObiektuModeluBiznesowego nvarchar(4000), @tylkoJesliNajnizszyWHierarchii bit
AS
DECLARE @id int, @e nvarchar(300) = QUOTENAME(N'_sz_' + @nazwaSQLModelu) + N'.sys.sp_executesql'
EXEC @e N'SELECT TOP 1 @id = id FROM _model WHERE wartosc = @w IF @n = 1 AND EXISTS (SELECT * FROM _model WHERE _model_id = @id) SET @id = NULL',
	N'@w nvarchar(4000), @n bit, @id int OUTPUT', @wartoscObiektuModeluBiznesowego, @tylkoJesliNajnizszyWHierarchii, @id OUTPUT
SELECT @id
GO
CREATE PROCEDURE PobierzIdentyfikatoryTabeli @nazwaSQLModelu nvarchar(124), @nazwaSQLTabeli nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(N'_sz_' + @nazwaSQLModelu) + N'.sys.sp_executesql', @s nvarchar(max) = N'SELECT id FROM ' + QUOTENAME(@nazwaSQLTabeli)
EXEC @e @s
GO
CREATE PROCEDURE PobierzModel @model_id int
AS
SELECT * FROM model WHERE id = @model_id
GO
-- Updates the model when @id names one, otherwise adds it; returns its id. nazwaSQL holds the database name _sz_<nazwaSQL>.
CREATE PROCEDURE ZapiszModel @id int = NULL, @model_id int = NULL, @nazwa nvarchar(255), @nazwaSQL nvarchar(124), @opisUzytkownika nvarchar(max) = NULL, @opublikowany bit, @kostkaOlap bit, @dane nvarchar(max)
AS
IF EXISTS (SELECT * FROM model WHERE id = @id)
	UPDATE model SET model_id = @model_id, nazwa = @nazwa, nazwaSQL = N'_sz_' + @nazwaSQL, opisUzytkownika = @opisUzytkownika, opublikowany = @opublikowany, kostkaOlap = @kostkaOlap, dane = @dane WHERE id = @id
ELSE
BEGIN
	INSERT INTO model (model_id, nazwa, nazwaSQL, opisUzytkownika, opublikowany, kostkaOlap, dane) VALUES (@model_id, @nazwa, N'_sz_' + @nazwaSQL, @opisUzytkownika, @opublikowany, @kostkaOlap, @dane)
	SET @id = SCOPE_IDENTITY()
END
SELECT @id
GO
-- Drops the model's database, then its row and its locks on shared dimensions.
CREATE PROCEDURE UsunModel @id int, @nazwaSQLModelu nvarchar(124)
AS
DECLARE @s nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(N'_sz_' + @nazwaSQLModelu) + N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE DROP DATABASE ' + QUOTENAME(N'_sz_' + @nazwaSQLModelu)
IF DB_ID(N'_sz_' + @nazwaSQLModelu) IS NOT NULL EXEC (@s)
DELETE FROM model WHERE id = @id
DELETE FROM wspolnyWymiar_model WHERE model_id = @id
GO
CREATE PROCEDURE PobierzListeModeli
AS
SELECT id, nazwa, opublikowany, kostkaOlap, opisUzytkownika FROM model ORDER BY nazwa
GO
-- 1 when no other model uses the name.
CREATE PROCEDURE NazwaModeluUnikalna @nazwaSQLModelu nvarchar(124), @wykluczonyModel_id int = NULL
AS
SELECT CASE WHEN EXISTS (SELECT * FROM model WHERE nazwaSQL = N'_sz_' + @nazwaSQLModelu AND (id <> @wykluczonyModel_id OR @wykluczonyModel_id IS NULL)) THEN 0 ELSE 1 END
GO
CREATE PROCEDURE ZapiszProjektImportu @id int = NULL, @model_id int, @nazwa nvarchar(255), @opis nvarchar(max) = NULL, @katalog nvarchar(max) = NULL, @dane nvarchar(max)
AS
IF @id IS NULL
BEGIN
	INSERT INTO modelProjektImportu (model_id, nazwa, opis, katalog, dane) VALUES (@model_id, @nazwa, @opis, @katalog, @dane)
	SET @id = SCOPE_IDENTITY()
END
ELSE
	UPDATE modelProjektImportu SET model_id = @model_id, nazwa = @nazwa, opis = @opis, katalog = @katalog, dane = @dane WHERE id = @id
SELECT @id
GO
CREATE PROCEDURE PobierzListeProjektowImportu @model_id int
AS
SELECT * FROM modelProjektImportu WHERE model_id = @model_id
GO
CREATE PROCEDURE PobierzDaneProjektuImportu @projekt_importu_id int
AS
SELECT * FROM modelProjektImportu WHERE id = @projekt_importu_id
GO
CREATE PROCEDURE UsunProjektImportu @projekt_importu_id int
AS
DELETE FROM modelProjektImportu WHERE id = @projekt_importu_id
GO
CREATE PROCEDURE PobierzDotychczasoweIdentyfikatoryWymiarowWpolnych
AS
SELECT id, nazwa FROM wspolnyWymiar
GO
CREATE PROCEDURE AktualizujBlokadeWymiarowWspolnych @oldId int, @newId int
AS
UPDATE wspolnyWymiar_model SET wspolnyWymiar_id = @newId WHERE wspolnyWymiar_id = @oldId
GO
CREATE PROCEDURE WyczyscDaneWspolnychWymiarow
AS
DELETE FROM wspolnyAtrybutWymiaru
DELETE FROM wspolnyWymiar
GO
CREATE PROCEDURE WymiaryWspolne_ZapiszDaneWymiaruWspolnego @nazwa nvarchar(255), @opisUzytkownika nvarchar(max) = NULL, @wymiarCzasu bit, @rodzajWymiaruCzasu int, @wymiarCzasuOd datetime = NULL, @wymiarCzasuDo datetime = NULL, @dane nvarchar(max)
AS
INSERT INTO wspolnyWymiar (nazwa, opisUzytkownika, wymiarCzasu, rodzajWymiaruCzasu, wymiarCzasuOd, wymiarCzasuDo, dane) VALUES (@nazwa, @opisUzytkownika, @wymiarCzasu, @rodzajWymiaruCzasu, @wymiarCzasuOd, @wymiarCzasuDo, @dane)
SELECT SCOPE_IDENTITY()
GO
CREATE PROCEDURE WymiaryWspolne_PobierzListeAtrybutowWymiarow
AS
SELECT waw.*, ww.wymiarCzasu, ww.rodzajWymiaruCzasu, ww.wymiarCzasuOd, ww.wymiarCzasuDo FROM wspolnyAtrybutWymiaru waw JOIN wspolnyWymiar ww ON waw.wspolnyWymiar_id = ww.id
GO
CREATE PROCEDURE WymiaryWspolne_PobierzListeWymiarow
AS
SELECT ww.*, (SELECT COUNT(*) FROM wspolnyWymiar_model WHERE wspolnyWymiar_id = ww.id) AS iloscUzyc FROM wspolnyWymiar ww
GO
CREATE PROCEDURE AtrybutWymiaruWspolnego_UsunTabele @nazwaSQLAtrybutuWymiaru nvarchar(124)
AS
DECLARE @s nvarchar(max) = N'DROP TABLE ' + QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaru)
EXEC (@s)
GO
-- Table _ww_<atrybut>: id, the parent key _<nadrzedny>_id, wartosc of the attribute's type and, for months, sort.
CREATE PROCEDURE AtrybutWymiaruWspolnego_UtworzTabele @nazwaSQLAtrybutuWymiaru nvarchar(124), @nazwaSQLAtrybutuWymiaruNadrzednego nvarchar(124) = NULL, @typWartosciAtrybutuWymiaru nvarchar(32), @dokladnoscWartosciAtrybutuWymiaru int = 128, @opisUzytkownika nvarchar(255) = NULL, @sort bit = 0
AS
DECLARE @s nvarchar(max) = N'CREATE TABLE ' + QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaru) + N' (id int IDENTITY PRIMARY KEY, '
	+ ISNULL(QUOTENAME(N'_' + @nazwaSQLAtrybutuWymiaruNadrzednego + N'_id') + N' int NOT NULL CONSTRAINT ' + QUOTENAME(N'FK_' + @nazwaSQLAtrybutuWymiaru + N'_' + @nazwaSQLAtrybutuWymiaruNadrzednego)
		+ N' REFERENCES ' + QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaruNadrzednego) + N' (id), ', N'')
	+ N'wartosc ' + CASE @typWartosciAtrybutuWymiaru WHEN N'twData' THEN N'date' WHEN N'twLiczbaZmiennoprzecinkowa' THEN N'float' WHEN N'twMoneta' THEN N'money'
		WHEN N'twTekst' THEN N'nvarchar(' + CAST(@dokladnoscWartosciAtrybutuWymiaru AS nvarchar(10)) + N')' ELSE N'int' END
	+ N' NOT NULL' + CASE @sort WHEN 1 THEN N', sort int NOT NULL)' ELSE N')' END
EXEC (@s)
GO
CREATE PROCEDURE AtrybutWymiaruWspolnego_ZapiszDane @wspolnyWymiar_id int, @nazwaSQLAtrybutuWymiaru nvarchar(128), @nazwaSQLAtrybutuWymiaruNadrzednego nvarchar(128) = NULL, @typWartosciAtrybutuWymiaru nvarchar(32), @dokladnoscWartosciAtrybutuWymiaru int = 0, @opisUzytkownika nvarchar(255) = NULL, @ograniczWartosciDoZdefiniowanejListy bit, @widocznyJakoWiecejPolWKostce bit
AS
INSERT INTO wspolnyAtrybutWymiaru (wspolnyWymiar_id, wspolnyAtrybutWymiaru_id, nazwa, typWartosci, dokladnoscWartosci, opisUzytkownika, ograniczWartosciDoZdefiniowanejListy, widocznyJakoWiecejPolWKostce)
SELECT @wspolnyWymiar_id, (SELECT MAX(id) FROM wspolnyAtrybutWymiaru WHERE nazwa = @nazwaSQLAtrybutuWymiaruNadrzednego), @nazwaSQLAtrybutuWymiaru, @typWartosciAtrybutuWymiaru, @dokladnoscWartosciAtrybutuWymiaru, @opisUzytkownika, @ograniczWartosciDoZdefiniowanejListy, @widocznyJakoWiecejPolWKostce
GO
CREATE PROCEDURE AtrybutWymiaruWspolnego_CzyWartoscIstnieje @nazwaSQLAtrybutuWymiaru nvarchar(124), @typWartosci nvarchar(32), @wartosc nvarchar(4000), @nazwaSQLAtrybutuWymiaruNadrzednego nvarchar(124) = NULL, @identyfikatorAtrybutuWymiaruNadrzednego int = NULL
AS
DECLARE @id int, @s nvarchar(max) = N'SELECT TOP 1 @id = id FROM ' + QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaru) + N' WHERE wartosc = @w' + ISNULL(N' AND ' + QUOTENAME(N'_' + @nazwaSQLAtrybutuWymiaruNadrzednego + N'_id') + N' = @pid', N'')
EXEC sp_executesql @s, N'@w nvarchar(4000), @pid int, @id int OUTPUT', @wartosc, @identyfikatorAtrybutuWymiaruNadrzednego, @id OUTPUT
SELECT @id
GO
CREATE PROCEDURE AtrybutWymiaruWspolnego_DodajWartosc @nazwaSQLAtrybutuWymiaru nvarchar(124), @typWartosci nvarchar(32), @wartosc nvarchar(4000), @nazwaSQLAtrybutuWymiaruNadrzednego nvarchar(124) = NULL, @identyfikatorAtrybutuWymiaruNadrzednego int = NULL
AS
DECLARE @id int, @p nvarchar(300) = QUOTENAME(N'_' + @nazwaSQLAtrybutuWymiaruNadrzednego + N'_id')
DECLARE @s nvarchar(max) = N'INSERT INTO ' + QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaru) + N' (wartosc' + ISNULL(N', ' + @p, N'') + N') VALUES (@w' + CASE WHEN @p IS NULL THEN N'' ELSE N', @pid' END + N') SET @id = SCOPE_IDENTITY()'
EXEC sp_executesql @s, N'@w nvarchar(4000), @pid int, @id int OUTPUT', @wartosc, @identyfikatorAtrybutuWymiaruNadrzednego, @id OUTPUT
SELECT @id
GO
-- Time dimension values keep the id they are given: the row is replaced under the same id.
CREATE PROCEDURE AtrybutWymiaruWspolnego_DodajWartoscWymiaruCzasu @nazwaSQLAtrybutuWymiaru nvarchar(124), @typWartosci nvarchar(32), @identyfikator int, @wartosc nvarchar(4000), @nazwaSQLAtrybutuWymiaruNadrzednego nvarchar(124) = NULL, @identyfikatorAtrybutuWymiaruNadrzednego int = NULL, @sort int = NULL
AS
DECLARE @t nvarchar(300) = QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaru), @p nvarchar(300) = QUOTENAME(N'_' + @nazwaSQLAtrybutuWymiaruNadrzednego + N'_id')
DECLARE @s nvarchar(max) = N'DELETE FROM ' + @t + N' WHERE id = @id SET IDENTITY_INSERT ' + @t + N' ON INSERT INTO ' + @t + N' (id, wartosc' + ISNULL(N', ' + @p, N'') + CASE WHEN @sort IS NULL THEN N'' ELSE N', sort' END
	+ N') VALUES (@id, @w' + CASE WHEN @p IS NULL THEN N'' ELSE N', @pid' END + CASE WHEN @sort IS NULL THEN N'' ELSE N', @sort' END + N') SET IDENTITY_INSERT ' + @t + N' OFF'
EXEC sp_executesql @s, N'@id int, @w nvarchar(4000), @pid int, @sort int', @identyfikator, @wartosc, @identyfikatorAtrybutuWymiaruNadrzednego, @sort
SELECT @identyfikator
GO
CREATE PROCEDURE AtrybutWymiaruWspolnego_EdytujWartosc @nazwaSQLAtrybutuWymiaru nvarchar(124), @typWartosci nvarchar(32), @identyfikator int, @wartosc nvarchar(4000), @nazwaSQLAtrybutuWymiaruNadrzednego nvarchar(124) = NULL, @identyfikatorAtrybutuWymiaruNadrzednego int = NULL
AS
DECLARE @s nvarchar(max) = N'UPDATE ' + QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaru) + N' SET wartosc = @w' + ISNULL(N', ' + QUOTENAME(N'_' + @nazwaSQLAtrybutuWymiaruNadrzednego + N'_id') + N' = @pid', N'') + N' WHERE id = @id'
EXEC sp_executesql @s, N'@id int, @w nvarchar(4000), @pid int', @identyfikator, @wartosc, @identyfikatorAtrybutuWymiaruNadrzednego
SELECT @identyfikator
GO
CREATE PROCEDURE AtrybutWymiaruWspolnego_PobierzWartosci @nazwaSQLAtrybutuWymiaru nvarchar(124), @nazwaSQLAtrybutuWymiaruNadrzednego nvarchar(124) = NULL, @identyfikatorAtrybutuWymiaruNadrzednego int = NULL
AS
DECLARE @s nvarchar(max) = N'SELECT id, wartosc FROM ' + QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaru) + ISNULL(N' WHERE ' + QUOTENAME(N'_' + @nazwaSQLAtrybutuWymiaruNadrzednego + N'_id') + N' = @pid', N'')
EXEC sp_executesql @s, N'@pid int', @identyfikatorAtrybutuWymiaruNadrzednego
GO
CREATE PROCEDURE AtrybutWymiaru_PobierzWartosci @nazwaSQLBazy nvarchar(128), @nazwaSQLAtrybutuWymiaru nvarchar(124), @atrybutWymiaruWspolnego bit
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazy) + N'.sys.sp_executesql', @s nvarchar(max) = N'SELECT * FROM ' + QUOTENAME(CASE @atrybutWymiaruWspolnego WHEN 1 THEN N'_ww_' ELSE N'' END + @nazwaSQLAtrybutuWymiaru)
EXEC @e @s
GO
CREATE PROCEDURE ModelBiznesowy_PobierzWartosci @nazwaSQLBazy nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazy) + N'.sys.sp_executesql'
EXEC @e N'SELECT * FROM _model'
GO
CREATE PROCEDURE AtrybutWymiaruWspolnego_UsunWartosci @nazwaSQLAtrybutuWymiaru nvarchar(124), @identyfikator int = NULL, @nazwaSQLAtrybutuWymiaruNadrzednego nvarchar(124) = NULL, @identyfikatorAtrybutuWymiaruNadrzednego int = NULL
AS
DECLARE @s nvarchar(max) = N'DELETE FROM ' + QUOTENAME(N'_ww_' + @nazwaSQLAtrybutuWymiaru) + N' WHERE (@id IS NULL OR id = @id)' + ISNULL(N' AND ' + QUOTENAME(N'_' + @nazwaSQLAtrybutuWymiaruNadrzednego + N'_id') + N' = @pid', N'')
EXEC sp_executesql @s, N'@id int, @pid int', @identyfikator, @identyfikatorAtrybutuWymiaruNadrzednego
GO
CREATE PROCEDURE UprawnieniaModelu_PobierzGrupy @nazwaSQLBazyModelu nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'SELECT * FROM _uprawnienia_grupa'
GO
CREATE PROCEDURE UprawnieniaModelu_PobierzAtrybutyWymiarow @nazwaSQLBazyModelu nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'SELECT * FROM _uprawnienia_atrybutWymiaru'
GO
CREATE PROCEDURE UprawnieniaModelu_PobierzUzytkownikow @nazwaSQLBazyModelu nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'SELECT * FROM _uprawnienia_uzytkownik'
GO
CREATE PROCEDURE UprawnieniaModelu_PobierzUzytkownika @nazwaSQLBazyModelu nvarchar(128), @login nvarchar(64), @haslo nvarchar(64) = N''
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'SELECT g.id AS grupaId, g.nazwa AS grupaNazwa, g.typ AS grupaTyp, u.id, u.imie, u.nazwisko, u.login, u.haslo FROM _uprawnienia_grupa g JOIN _uprawnienia_uzytkownik u ON g.id = u._uprawnienia_grupa_id WHERE u.login = @l AND u.haslo = @h',
	N'@l nvarchar(64), @h nvarchar(64)', @login, @haslo
GO
-- An empty group or attribute name selects all.
CREATE PROCEDURE UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru @nazwaSQLBazyModelu nvarchar(128), @nazwaGrupy nvarchar(128) = N'', @nazwaSQLAtrybutuWymiaru nvarchar(128) = N''
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'SELECT g.nazwa AS grupa, aw.nazwa AS atrybut, daw._wartosc_id AS id FROM _uprawnienia_grupa g JOIN _uprawnienia_do_atrybutowWymiarow daw ON g.id = daw._uprawnienia_grupa_id JOIN _uprawnienia_atrybutWymiaru aw ON daw._uprawnienia_atrybutWymiaru_id = aw.id WHERE (g.nazwa = @g OR @g = N'''') AND (aw.nazwa = @a OR @a = N'''')',
	N'@g nvarchar(128), @a nvarchar(128)', @nazwaGrupy, @nazwaSQLAtrybutuWymiaru
GO
CREATE PROCEDURE UprawnieniaModelu_PobierzUprawnieniaDoMiar @nazwaSQLBazyModelu nvarchar(128), @nazwaGrupy nvarchar(128) = N''
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'SELECT g.nazwa AS grupa, m.nazwa AS miara, dm.odczyt, dm.zapis FROM _uprawnienia_grupa g JOIN _uprawnienia_do_miar dm ON g.id = dm._uprawnienia_grupa_id JOIN _uprawnienia_miara m ON dm._uprawnienia_miara_id = m.id WHERE g.nazwa = @g OR @g = N''''',
	N'@g nvarchar(128)', @nazwaGrupy
GO
CREATE PROCEDURE UprawnieniaModelu_PublikujTabeleUprawnien @nazwaSQLBazyModelu nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'CREATE TABLE _uprawnienia_atrybutWymiaru (id int IDENTITY PRIMARY KEY, nazwa nvarchar(128))
CREATE TABLE _uprawnienia_grupa (id int IDENTITY PRIMARY KEY, nazwa nvarchar(128), typ int)
CREATE TABLE _uprawnienia_miara (id int IDENTITY PRIMARY KEY, nazwa nvarchar(128))
CREATE TABLE _uprawnienia_uzytkownik (id int IDENTITY PRIMARY KEY, _uprawnienia_grupa_id int REFERENCES _uprawnienia_grupa (id), imie nvarchar(64), nazwisko nvarchar(64), login nvarchar(64), haslo nvarchar(64))
CREATE TABLE _uprawnienia_do_miar (id int IDENTITY PRIMARY KEY, _uprawnienia_grupa_id int REFERENCES _uprawnienia_grupa (id), _uprawnienia_miara_id int REFERENCES _uprawnienia_miara (id), odczyt int, zapis int)
CREATE TABLE _uprawnienia_do_atrybutowWymiarow (id int IDENTITY PRIMARY KEY, _uprawnienia_grupa_id int REFERENCES _uprawnienia_grupa (id), _uprawnienia_atrybutWymiaru_id int REFERENCES _uprawnienia_atrybutWymiaru (id), _wartosc_id int)'
GO
CREATE PROCEDURE UprawnieniaModelu_WyczyscTabeleUprawnien @nazwaSQLBazyModelu nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'DELETE FROM _uprawnienia_do_atrybutowWymiarow DELETE FROM _uprawnienia_do_miar DELETE FROM _uprawnienia_uzytkownik DELETE FROM _uprawnienia_miara DELETE FROM _uprawnienia_grupa DELETE FROM _uprawnienia_atrybutWymiaru'
GO
CREATE PROCEDURE UprawnieniaModelu_UsunTabeleUprawnien @nazwaSQLBazyModelu nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'DROP TABLE _uprawnienia_do_atrybutowWymiarow, _uprawnienia_do_miar, _uprawnienia_uzytkownik, _uprawnienia_miara, _uprawnienia_grupa, _uprawnienia_atrybutWymiaru'
GO
CREATE PROCEDURE UprawnieniaModelu_PublikujAtrybutWymiaru @nazwaSQLBazyModelu nvarchar(128), @nazwaSQLAtrybutuWymiaru nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'INSERT INTO _uprawnienia_atrybutWymiaru (nazwa) VALUES (@n) SELECT SCOPE_IDENTITY()', N'@n nvarchar(128)', @nazwaSQLAtrybutuWymiaru
GO
CREATE PROCEDURE UprawnieniaModelu_PublikujGrupe @nazwaSQLBazyModelu nvarchar(128), @nazwaGrupy nvarchar(128), @typGrupy int
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'INSERT INTO _uprawnienia_grupa (nazwa, typ) VALUES (@n, @t) SELECT SCOPE_IDENTITY()', N'@n nvarchar(128), @t int', @nazwaGrupy, @typGrupy
GO
CREATE PROCEDURE UprawnieniaModelu_PublikujMiare @nazwaSQLBazyModelu nvarchar(128), @nazwaMiary nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'INSERT INTO _uprawnienia_miara (nazwa) VALUES (@n) SELECT SCOPE_IDENTITY()', N'@n nvarchar(128)', @nazwaMiary
GO
CREATE PROCEDURE UprawnieniaModelu_PublikujUzytkownika @nazwaSQLBazyModelu nvarchar(128), @grupaId int, @imie nvarchar(64) = NULL, @nazwisko nvarchar(64) = NULL, @login nvarchar(64), @haslo nvarchar(64) = NULL
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'INSERT INTO _uprawnienia_uzytkownik (_uprawnienia_grupa_id, imie, nazwisko, login, haslo) VALUES (@g, @i, @n, @l, @h) SELECT SCOPE_IDENTITY()',
	N'@g int, @i nvarchar(64), @n nvarchar(64), @l nvarchar(64), @h nvarchar(64)', @grupaId, @imie, @nazwisko, @login, @haslo
GO
CREATE PROCEDURE UprawnieniaModelu_PublikujUprawnienieDoAtrybutuWymiaru @nazwaSQLBazyModelu nvarchar(128), @grupaId int, @atrybutWymiaruId int, @wartoscId int
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'INSERT INTO _uprawnienia_do_atrybutowWymiarow (_uprawnienia_grupa_id, _uprawnienia_atrybutWymiaru_id, _wartosc_id) VALUES (@g, @a, @w) SELECT SCOPE_IDENTITY()',
	N'@g int, @a int, @w int', @grupaId, @atrybutWymiaruId, @wartoscId
GO
CREATE PROCEDURE UprawnieniaModelu_PublikujUprawnienieDoMiary @nazwaSQLBazyModelu nvarchar(128), @grupaId int, @miaraId int, @odczyt int, @zapis int
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
EXEC @e N'INSERT INTO _uprawnienia_do_miar (_uprawnienia_grupa_id, _uprawnienia_miara_id, odczyt, zapis) VALUES (@g, @m, @o, @z) SELECT SCOPE_IDENTITY()',
	N'@g int, @m int, @o int, @z int', @grupaId, @miaraId, @odczyt, @zapis
GO
-- Creates the FK import database and the tables it lacks; returns one "error" row per failure, none on success.
CREATE PROCEDURE PrzygotujTabeleDoceloweImportuFK @nazwaBazyDanych nvarchar(128), @nazwaTabeliObroty nvarchar(128) = NULL, @nazwaTabeliTransakcje nvarchar(128) = NULL
AS
DECLARE @s nvarchar(max), @e nvarchar(300) = QUOTENAME(@nazwaBazyDanych) + N'.sys.sp_executesql'
BEGIN TRY
	SET @s = N'CREATE DATABASE ' + QUOTENAME(@nazwaBazyDanych)
	IF DB_ID(@nazwaBazyDanych) IS NULL EXEC (@s)
	IF OBJECT_ID(QUOTENAME(@nazwaBazyDanych) + N'.dbo.' + QUOTENAME(@nazwaTabeliObroty)) IS NULL AND @nazwaTabeliObroty IS NOT NULL
	BEGIN
		SET @s = REPLACE(N'CREATE TABLE {t} (id int IDENTITY PRIMARY KEY, Konto nvarchar(32) NOT NULL, [Nazwa konta] nvarchar(255) NULL, BW float NULL, BM float NULL, MW float NULL, MM float NULL,
			OW float NULL, OM float NULL, SW float NULL, SM float NULL, SS float NULL, Rok nvarchar(4) NOT NULL, Mc nvarchar(2) NOT NULL)
			CREATE INDEX Obroty_Konto_IDX ON {t} (Konto) CREATE INDEX Obroty_Rok_IDX ON {t} (Rok) CREATE INDEX Obroty_Mc_IDX ON {t} (Mc)', N'{t}', QUOTENAME(@nazwaTabeliObroty))
		EXEC @e @s
	END
	IF OBJECT_ID(QUOTENAME(@nazwaBazyDanych) + N'.dbo.' + QUOTENAME(@nazwaTabeliTransakcje)) IS NULL AND @nazwaTabeliTransakcje IS NOT NULL
	BEGIN
		SET @s = REPLACE(N'CREATE TABLE {t} (id int IDENTITY PRIMARY KEY, Konto nvarchar(32) NOT NULL, NazwaKonta nvarchar(255) NULL, OpisTransakcji nvarchar(255) NULL, NumerDokumentu nvarchar(32) NULL,
			NumerDokumentuPlatnosci nvarchar(32) NULL, DataRejestracji datetime NULL, DataSprzedazy datetime NULL, DataWystawienia datetime NULL, DataPlatnosci datetime NULL, DataRozliczenia datetime NULL,
			MW float NULL, MM float NULL, Rok nvarchar(4) NOT NULL, Mc nvarchar(2) NOT NULL)
			CREATE INDEX Transakcje_Konto_IDX ON {t} (Konto) CREATE INDEX Transakcje_Rok_IDX ON {t} (Rok) CREATE INDEX Transakcje_Mc_IDX ON {t} (Mc)', N'{t}', QUOTENAME(@nazwaTabeliTransakcje))
		EXEC @e @s
	END
	SELECT CAST(NULL AS nvarchar(4000)) AS error WHERE 1 = 0
END TRY
BEGIN CATCH
	SELECT ERROR_MESSAGE() AS error
END CATCH
GO
CREATE PROCEDURE Struktura_Odczytaj_ListaTabel @nazwaSQLBazyModelu nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
IF DB_ID(@nazwaSQLBazyModelu) IS NOT NULL EXEC @e N'SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = ''BASE TABLE'''
GO
-- DATA_TYPE as the OLE DB type numbers BazaDanych maps: 5 float, 6 money, 130 text, 7 date, 3 anything else.
CREATE PROCEDURE Struktura_Odczytaj_ListaKolumn @nazwaSQLBazyModelu nvarchar(128)
AS
DECLARE @e nvarchar(300) = QUOTENAME(@nazwaSQLBazyModelu) + N'.sys.sp_executesql'
IF DB_ID(@nazwaSQLBazyModelu) IS NOT NULL EXEC @e N'SELECT TABLE_NAME, COLUMN_NAME, CASE WHEN DATA_TYPE IN (''float'', ''real'') THEN 5 WHEN DATA_TYPE LIKE ''%money'' THEN 6
	WHEN DATA_TYPE LIKE ''%char'' OR DATA_TYPE LIKE ''%text'' THEN 130 WHEN DATA_TYPE LIKE ''%date%'' THEN 7 ELSE 3 END AS DATA_TYPE, CASE IS_NULLABLE WHEN ''YES'' THEN 1 ELSE 0 END AS IS_NULLABLE
	FROM INFORMATION_SCHEMA.COLUMNS'
GO
