using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Web;
using System.Windows.Forms;
using Path = System.IO.Path;

namespace GARTARA.WinUICommons
{
	/// <summary>
	/// A type of accepted parameter in this program's command line.
	/// </summary>
	public class CmdLineParam
	{
		/// <summary>
		/// .NET type of this param's value
		/// </summary>
		public readonly Type type;

		/// <summary>
		/// All names that the command line recognizes as a reference to this parameter. This is a collection of "keyword synonyms" in the English grammar.
		/// <see cref="DefaultName" />
		/// </summary>
		public readonly string[] names;

		/// <summary>
		/// Index of the name in the "names" array that maps to a real internal
		/// name of this parameter.
		/// </summary>
		public readonly uint defaultNameIndex;

		/// <summary>
		/// List of enum values accepted by this parameter. Can be null if no limitation exists.
		/// </summary>
		public readonly object[] enumItems;

		/// <summary>
		/// A string describing what this parameter is about.
		/// </summary>
		public readonly string description = Resources.MissingParmDescription;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="description">See <see cref="CmdLineParam.description" /></param>
		/// <param name="allowedEnumItems">Set to an array of strings (or any other object types that are accepted as parameter values) if only certain values of this parameter are valid. An empty collection is illegal, but 'null' can be passed to indicate that this feature should be disabled.</param>
		/// <param name="type">See <see cref="CmdLineParam.type" />.</param>
		/// <param name="defaultNameIndex">Defines index in the string array of names referring to a single command line parameter that will be used as a reference to this parameter in the application's source code. For example, if the string array is new string []{"-i", "/path", "--path"} and the index is equal to 1 (starting from 0), then the name of this command in the source code be "path". "-i" will be accepted on command line as a synonym for this command line and "--path" can also be used.</param>
		/// <param name="names">See <see cref="CmdLineParam.names" /></param>
		public CmdLineParam(string description, object[] allowedEnumItems, Type type, uint defaultNameIndex, params string[] names)
		{
			if (allowedEnumItems != null && allowedEnumItems.Length == 0)
				throw new ArgumentException(
					"allowedEnumItems collection cannot be empty - it can be null though.");
			this.enumItems = allowedEnumItems;
			this.type = type;
			this.names = names;
			this.defaultNameIndex = defaultNameIndex;
			this.description = description;
			// Reading DefaultName indexes names with defaultNameIndex, so an out-of-range index
			// throws here, while the parameter is being built rather than later during parsing.
			this.DefaultName.ToString();
		}

		public CmdLineParam(string description,
							object[] allowedEnumItems,
							Type type,
							string defaultName,
							params string[] names)
			: this(
				description,
				allowedEnumItems,
				type,
				IndexOfDefaultName(defaultName, names),
				names)
		{
		}

		public CmdLineParam(string description, Type type, string defaultName, params string[] names)
			: this(description, null, type, IndexOfDefaultName(defaultName, names), names)
		{
		}

		public CmdLineParam(string description, string defaultName, params string[] names)
			: this(description, typeof (string), defaultName, names)
		{
		}

		private static uint IndexOfDefaultName(string name, string[] names)
		{
			// This lowercases the caller's names array in place, and that same array is stored as
			// this.names. ItsMe lowercases its argument, so lookups are case-insensitive only for
			// names lowercased here. The index-taking constructor stores names as given.
			for (int i = 0; i < names.Length; i++)
				names[i] = names[i].ToLowerInvariant();
			for (uint i = 0; i < names.Length; i++)
			{
				if (name.ToLowerInvariant() == names[i])
					return i;
			}
			throw new ApplicationException(
				string.Format(
					"Default parameter \"{0}\" is not known in the param name variation list that starts with \"{1}\".",
					name, names[0]));
		}

		/// <summary>
		/// A name for this command that the build system recognizes internally for accessing parameter's value in the source code.
		/// <see cref="ConvertedValue" />
		/// </summary>
		public string DefaultName
		{
			get { return names[defaultNameIndex]; }
		}

		public static bool? ParseBool(string paramValue)
		{
			bool? result = null;
			switch (paramValue)
			{
				case "allow":
				case "start":
				case "true":
				case "on":
				// An empty value counts as yes, so a flag given without a value switches the
				// option on.
				case "":
					result = true;
					break;
				case "deny":
				case "prohibit":
				case "stop":
				case "false":
				case "off":
					result = false;
					break;
				default:
					// The match is case-sensitive. Any other word starting with 'y' is true and
					// with 'n' is false: "yep" gives true and "nope" gives false. "Yes" gives
					// null. A null argument fails here, and ConvertValue returns before calling
					// this for null.
					switch (paramValue[0])
					{
						case 'y':
							result = true;
							break;
						case 'n':
							result = false;
							break;
					}
					break;
			}
			return result;
		}

		/// <summary>
		/// Checks whether this parameter accepts the specified <see cref="paramName"/> name on the command line.
		/// </summary>
		/// <param name="paramName"></param>
		/// <returns>true if this parameter accepts the specified <see cref="paramName"/> name on the command line.</returns>
		public bool ItsMe(string paramName)
		{
			paramName = paramName.ToLowerInvariant();
			foreach (string name in names)
			{
				if (name == paramName)
					return true;
			}
			return false;
		}

		private string GetAllowedValuesForPrinting()
		{
			Debug.Assert(enumItems != null && enumItems.Length > 0);
			StringBuilder result = new StringBuilder();
			foreach (object val in enumItems)
			{
				if (result.Length > 0)
					result.Append(", ");
				result.Append(val);
			}
			return result.ToString();
		}

		/// <summary>
		/// This function is called to convert the string parameter from the command line into the real type.
		/// Override to change behavior.
		/// Note that the parsedValue can be null in case of no parameter value specified by the command line.
		/// </summary>
		public virtual object ConvertValue(string parsedValue)
		{
			// A parameter given with no value, or a command type, converts to null and skips the
			// allowed-values check.
			if (parsedValue == null || type == null || type == typeof (void))
				return null;
			object convertedVal = null;
			if (type == typeof (string))
				convertedVal = parsedValue;
			else if (type == typeof (bool))
			{
				bool? result = ParseBool(parsedValue);
				if (!result.HasValue)
					throw new ArgumentException(
						string.Format(
							"\"{0}\" is not recognized as a valid yes/no value.", parsedValue));
				convertedVal = result.Value;
			}
			else
			{
				TypeConverter conv = TypeDescriptor.GetConverter(type);
				if (conv == null)
					throw new ApplicationException(
						string.Format("Type {0} does not have TypeConverter", type));
				try
				{
					// Converter failures are rethrown with the parameter name and target type
					// added, so the user sees which option was wrong.
					convertedVal = conv.ConvertFromString(parsedValue);
				}
				catch (Exception ex)
				{
					throw new ApplicationException(
						string.Format(
							"Failed to convert value \"{0}\" of command line parameter {1} " +
							"to type {2} because {3}.",
							parsedValue,
							this.DefaultName,
							this.type,
							ex.GetBaseException().Message));
				}
			}
			// A converter that returns null is treated as a failed conversion.
			if (convertedVal == null)
			{
				throw new ArgumentException(
					string.Format(
						"Unable to convert value \"{0}\" of command line parameter {1} to type {2}.",
						parsedValue, this.DefaultName, this.type));
			}

			if (enumItems != null)
			{
				StringBuilder allVals = new StringBuilder();
				foreach (object allowedVal in enumItems)
				{
					if (allowedVal == null)
						throw new ApplicationException(
							"enumItems collection must not contain null items");
					// Equals compares against the converted value, so enumItems must hold that
					// type. For an int parameter, the allowed value 5 matches but the string "5"
					// never does. String values compare case-sensitively.
					if (allowedVal.Equals(convertedVal)) return convertedVal;
				}
				throw new ApplicationException(
					string.Format(
						"Value {0} of parameter \"{1}\" does not match one of the allowed values: {2}",
						convertedVal, this.DefaultName, this.GetAllowedValuesForPrinting()));
			}
			return convertedVal;
		}

		private string GetSecondaryNames()
		{
			StringBuilder result = new StringBuilder();
			foreach (string name in names)
			{
				// Every name equal to the default name is left out, including any duplicates of
				// it.
				if (name != this.DefaultName)
				{
					if (result.Length > 0)
						result.Append(", ");
					result.AppendFormat("\"{0}\"", name);
				}
			}
			if (result.Length == 0)
				return Resources.NoSecondaryParamNames;
			return result.ToString();
		}

		private string GetPossibleValueDocInfo()
		{
			if (enumItems == null || enumItems.Length == 0)
				return string.Empty;
			StringBuilder result = new StringBuilder();
			result.Append(Resources.AcceptableValuesDoc);
			for (int i = 0; i < enumItems.Length; i++)
			{
				string val = enumItems[i].ToString();
				if (i != 0) result.Append(", ");
				result.Append(val);
			}
			return result.ToString();
		}

		/// <summary>
		/// This is a command line documentation describing this parameter.
		/// </summary>
		/// <returns>Command line documentation describing this parameter</returns>
		public string GetParamDocDescription()
		{
			return string.Format(
				Resources.ParameterDocFormat,
				this.DefaultName.ToUpperInvariant(),
				((this.type != null && this.type != typeof (void) ? this.type.Name : // NOSONAR
					  Resources.CommandTypeName)),
				this.description.TrimEnd('.'),
				this.GetSecondaryNames(),
				this.GetPossibleValueDocInfo());
		}
	}

	/// <summary>
	/// A parameter wich accepts values of type void - means it accepts no value (used for registration PING etc. - commands)
	/// </summary>
	public class CommandCmdLineParam : CmdLineParam
	{
		public CommandCmdLineParam(string description, string defaultName, params string[] names)
			: base(description, typeof (void), defaultName, names)
		{
		}

		/// <summary>
		/// Any value supplied with a command is ignored.
		/// </summary>
		public override object ConvertValue(string parsedValue)
		{
			/* nothing to do here - we're not supposed to anything with the value */

			return null;
		}
	}

	public class DirPathCmdLineParam : CmdLineParam
	{
		public DirPathCmdLineParam(string description, string defaultName, params string[] names)
			: base(description, defaultName, names)
		{
		}

		public override object ConvertValue(string parsedValue)
		{
			// Invalid characters are rejected before DirectoryInfo is built, so the message can
			// name the offending character. A relative path resolves against the current
			// directory, and the result is a DirectoryInfo rather than a string.
			int ind = parsedValue.IndexOfAny(Path.GetInvalidPathChars());
			if (ind >= 0)
				throw new Exception(
					string.Format("Illegal character '{0}' in path \"{1}\".",
												parsedValue[ind], parsedValue));
			DirectoryInfo dirInfo = new DirectoryInfo(parsedValue);
			if (!dirInfo.Exists)
				throw new ApplicationException(
					string.Format(
						Resources.FolderDoesntExistMsg, dirInfo.FullName));
			return dirInfo;
		}
	}

	/// <summary>
	/// Command-line parameter which accepts a list of comma-separated (or semicolon-separated) strings.
	/// </summary>
	public class StringCollectionCmdLineParam : CmdLineParam
	{
		/// <summary>
		/// The characters which we consider to be item separators in the string items list.
		/// </summary>
		private char[] separators = new char[] {',', ';'};

		public bool allowBlankValue = false;

		public StringCollectionCmdLineParam(string description,
											bool allowBlankValue,
											char separator,
											string defaultName,
											params string[] names)
			: base(description, defaultName, names)
		{
			this.allowBlankValue = allowBlankValue;
			// The given separator replaces the default ',' and ';', so only it splits the value.
			this.separators = new char[] { separator };
		}

		public StringCollectionCmdLineParam(string description, string defaultName,
											params string[] names)
			: base(description, defaultName, names)
		{
		}

		public override object ConvertValue(string parsedValue)
		{
			if (!this.allowBlankValue && string.IsNullOrEmpty(parsedValue))
				throw new ArgumentException(
					string.Format(
						"\"{0}\" command line parameter cannot be blank",
						this.DefaultName));
			// Empty items are kept: "a,,b" gives {"a", "", "b"}. When blanks are allowed, "" or no
			// value gives a single empty item.
			string[] values = (parsedValue ?? "").Split(separators);
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = values[i].Trim();
			}
			return values;
		}
	}

	public class AutoStartCmdLineParam : StringCollectionCmdLineParam
	{
		public class AutoStartInfo
		{
			public int timeout;
			public string pathAndQuerString = null;
		}

		public AutoStartCmdLineParam(string description, string defaultName, params string[] names)
			: base(description, true, '|', defaultName, names)
		{
		}

		public override object ConvertValue(string parsedValue)
		{
			string[] strCollection = (string[]) base.ConvertValue(parsedValue);

			var info = new AutoStartInfo();
			info.timeout = 60000;
			if (strCollection != null && strCollection.Length > 0)
			{
				// TryParse sets the timeout to 0 on failure, so the default is restored. "abc|/x"
				// gives 60000 with path "/x", and "" gives 60000 with no path.
				if (!int.TryParse(strCollection[0], out info.timeout))
					info.timeout = 60000;
				// An empty or missing second part leaves the path null. Parts after the second are
				// ignored.
				if (strCollection.Length > 1 && strCollection[1].Length > 0)
					info.pathAndQuerString = strCollection[1];
			}
			return info;
		}
	}
}
