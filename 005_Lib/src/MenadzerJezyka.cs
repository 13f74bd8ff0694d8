/*
 * Each of the three classes pairs a project with a type. Its GetMsg asks the shared
 * MenadzerJezykow instance for a message template, keyed by that project, that type, a fixed
 * category (Class, Dialog or Control) and the message id. It then fills the template's
 * placeholders with string.Format. The classes differ only in that category.
 */
namespace Lib
{
	public class MenadzerJezykowForClass : IManagerJezykow
	{
		private readonly MenadzerJezykow.Project _project;
		private readonly System.Type _type;

		public MenadzerJezykowForClass(MenadzerJezykow.Project project, System.Type type)
		{
			_project = project;
			_type = type;
		}

		/// <summary>
		/// Uses the MireMex project when none is given.
		/// </summary>
		public MenadzerJezykowForClass(System.Type type) : this(MenadzerJezykow.Project.MireMex, type) { }

		#region IManagerJezykow Members

		public string GetMsg(string id, params object[] parameters)
		{
			// The looked-up text is a format string, so parameters fill {0}, {1} and so on; a
			// placeholder whose index is past the last parameter makes string.Format throw.
			return string.Format(MenadzerJezykow.Instance.GetMsg(_project, _type, Lib.MenadzerJezykow.Typ.Class, id), parameters);
		}

		#endregion
	}

	public class MenadzerJezykowForDialog : IManagerJezykow
	{
		private readonly MenadzerJezykow.Project _project;
		private readonly System.Type _type;

		public MenadzerJezykowForDialog(MenadzerJezykow.Project project, System.Type type)
		{
			_project = project;
			_type = type;
		}

		/// <summary>
		/// Like the class variant, this constructor defaults to the MireMex project.
		/// </summary>
		public MenadzerJezykowForDialog(System.Type type) : this(MenadzerJezykow.Project.MireMex, type) { }

		#region IManagerJezykow Members

		public string GetMsg(string id, params object[] parameters)
		{
			return string.Format(MenadzerJezykow.Instance.GetMsg(_project, _type, Lib.MenadzerJezykow.Typ.Dialog, id), parameters);
		}

		#endregion
	}

	public class MenadzerJezykowForControl : IManagerJezykow
	{
		private readonly MenadzerJezykow.Project _project;
		private readonly System.Type _type;

		public MenadzerJezykowForControl(MenadzerJezykow.Project project, System.Type type)
		{
			_project = project;
			_type = type;
		}

		public MenadzerJezykowForControl(System.Type type) : this(MenadzerJezykow.Project.MireMex, type) { }

		#region IManagerJezykow Members

		public string GetMsg(string id, params object[] parameters)
		{
			return string.Format(MenadzerJezykow.Instance.GetMsg(_project, _type, Lib.MenadzerJezykow.Typ.Control, id), parameters);
		}

		#endregion
	}
}
