using System;
using System.Collections.Generic;

namespace NumberWords {
	/// <summary>
	/// A struct for built-in console commands. Includes a string with its value and parameters if any.
	/// </summary>
	struct CommandOption {
		/// <summary>
		/// The command.
		/// </summary>
		public readonly string Name;
		/// <summary>
		/// The command parameters if any.
		/// </summary>
		public readonly string[] Options;
		/// <summary>
		/// Determines if command can be used. Checks for base string and parameters.
		/// </summary>
		public readonly bool IsValid;

		public CommandOption(string command, params string[] options) {
			Name = command;
			Options = options;
			// The command counts as usable even with no parameters, as long as the options array
			// itself is not null.
			IsValid = !string.IsNullOrEmpty(command) && options != null;
		}

		/// <summary>
		/// Extracts any option commands given ignoring spelling.
		/// </summary>
		/// <param name="commands">Pass a list of known commands current in play.</param>
		/// <param name="spellings">Pass an option type flag as spelling.</param>
		public static CommandOption ExtractOption(List<string> commands, params string[] spellings) {
			// Create outer variables:
			List<string> Options = new List<string>();
			// Holds the flag and its parameters so they can be taken out of the list afterwards.
			List<string> Flag = new List<string>();
			CommandOption Base = default;

			for (int i = 0; i < commands.Count; i++) {
				// Compare by strings, ignoring spelling.
				if (Array.IndexOf(spellings, commands[i]) != -1) {
					Flag.Add(commands[i]);

					// Find options within base level if any:
					for (int j = i + 1; j < commands.Count && !commands[j].StartsWith("-") && !commands[j].StartsWith("/"); j++) {
						Options.Add(commands[j]);
						Flag.Add(commands[j]);
					}

					// Create new option table.
					Base = new CommandOption(commands[i], Options.ToArray());
					break;
				}
			}

			// Update lists properly.
			foreach (string flag in Flag) {
				// Remove deletes the first equal string, so a parameter repeated earlier in the
				// list is removed there instead.
				commands.Remove(flag);
			}

			// With no match this is the default, whose IsValid is false.
			return Base;
		}
	}
}
