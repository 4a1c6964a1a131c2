// Stand-in for the Parse backend's client (rows, queries, cloud functions, users, push): the
// server is not reached here. Rows live in an in-process store (ParseBackend, stand-in only) that
// saves and answers queries for real. A call does its work on the store at once; its task
// completes on the engine stand-in's next frame, as a server's reply would arrive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
	/// <summary>Stand-in only: the backend's rows by class name, saved copies of each row's fields.</summary>
	public static class ParseBackend
	{
		internal static readonly Dictionary<string, List<ParseObject>> classes = new Dictionary<string, List<ParseObject>>();
		static int lastId;

		/// <summary>Stand-in only: empties every class, as a fresh backend.</summary>
		public static void Clear()
		{
			lock (classes)
			{
				classes.Clear();
				lastId = 0;
			}
		}

		internal static List<ParseObject> Rows(string className)
		{
			List<ParseObject> rows;
			if (!classes.TryGetValue(className, out rows)) classes[className] = rows = new List<ParseObject>();
			return rows;
		}
		internal static string NewId() { return (++lastId).ToString("D10"); }

		/// <summary>Numbers come back from the server as long or double.</summary>
		internal static object Normalize(object v)
		{
			if (v is int || v is long || v is short || v is byte || v is sbyte || v is uint || v is ushort) return Convert.ToInt64(v);
			if (v is float || v is double || v is decimal) return Convert.ToDouble(v);
			return v;
		}

		internal static Task<T> Reply<T>(T result)
		{
			TaskCompletionSource<T> answer = new TaskCompletionSource<T>();
			Host.NextFrame(() => answer.SetResult(result));
			return answer.Task;
		}
		internal static Task<T> Fail<T>(ParseException e)
		{
			TaskCompletionSource<T> answer = new TaskCompletionSource<T>();
			Host.NextFrame(() => answer.SetException(e));
			return answer.Task;
		}
	}

	public class ParseException : Exception
	{
		public enum ErrorCode
		{
			ObjectNotFound = 101,
			ScriptFailed = 141,
		}

		public ParseException(ErrorCode code, string message) : base(message) { Code = code; }
		public ErrorCode Code { get; private set; }
	}

	public class ParseObject
	{
		internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		internal readonly string ClassName;

		public ParseObject(string className) { ClassName = className; }

		public string ObjectId { get; internal set; }

		public object this[string key]
		{
			get { return fields[key]; }
			set { fields[key] = value; }
		}

		public T Get<T>(string key)
		{
			object v = fields[key];
			if (v is T) return (T)v;
			return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
		}

		/// <summary>Stores a copy of the fields: a new row with a new ObjectId on the first save,
		/// the same row after.</summary>
		public Task SaveAsync()
		{
			lock (ParseBackend.classes)
			{
				List<ParseObject> rows = ParseBackend.Rows(ClassName);
				if (ObjectId == null) ObjectId = ParseBackend.NewId();
				ParseObject row = rows.FirstOrDefault(r => r.ObjectId == ObjectId);
				if (row == null)
				{
					row = new ParseObject(ClassName) { ObjectId = ObjectId };
					rows.Add(row);
				}
				foreach (KeyValuePair<string, object> f in fields) row.fields[f.Key] = ParseBackend.Normalize(f.Value);
			}
			return ParseBackend.Reply(true);
		}

		internal ParseObject Copy()
		{
			ParseObject copy = new ParseObject(ClassName) { ObjectId = ObjectId };
			foreach (KeyValuePair<string, object> f in fields) copy.fields[f.Key] = f.Value;
			return copy;
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className, new KeyValuePair<string, object>[0]);
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly KeyValuePair<string, object>[] equals;

		internal ParseQuery(string className, KeyValuePair<string, object>[] equals)
		{
			this.className = className;
			this.equals = equals;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			KeyValuePair<string, object> added = new KeyValuePair<string, object>(key, ParseBackend.Normalize(value));
			return new ParseQuery<T>(className, equals.Concat(new[] { added }).ToArray());
		}

		List<ParseObject> Matches()
		{
			lock (ParseBackend.classes)
			{
				return ParseBackend.Rows(className)
					.Where(r => equals.All(e => r.fields.ContainsKey(e.Key) && Equals(r.fields[e.Key], e.Value)))
					.Select(r => r.Copy()).ToList();
			}
		}

		/// <summary>The first matching row; faults with ObjectNotFound when none matches.</summary>
		public Task<T> FirstAsync()
		{
			ParseObject first = Matches().FirstOrDefault();
			if (first == null) return ParseBackend.Fail<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
			return ParseBackend.Reply((T)first);
		}

		public Task<int> CountAsync() { return ParseBackend.Reply(Matches().Count); }

		/// <summary>The matching row with this ObjectId; faults with ObjectNotFound when there is none.</summary>
		public Task<T> GetAsync(string objectId)
		{
			ParseObject row = Matches().FirstOrDefault(r => r.ObjectId == objectId);
			if (row == null) return ParseBackend.Fail<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
			return ParseBackend.Reply((T)row);
		}
	}

	public static class ParseCloud
	{
		/// <summary>The backend's cloud functions: "GetCurrentTime" answers the current time as a
		/// DateTime, "ServerAlive" answers true.</summary>
		public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			if (name == "GetCurrentTime") return ParseBackend.Reply((T)(object)DateTime.Now);
			if (name == "ServerAlive") return ParseBackend.Reply((T)(object)true);
			return ParseBackend.Fail<T>(new ParseException(ParseException.ErrorCode.ScriptFailed, "Invalid function: \"" + name + "\""));
		}
	}

	public class ParseUser : ParseObject
	{
		public ParseUser() : base("_User") { }

		public string Username
		{
			get { return fields.ContainsKey("username") ? (string)fields["username"] : null; }
			set { fields["username"] = value; }
		}
		public string Email
		{
			get { return fields.ContainsKey("email") ? (string)fields["email"] : null; }
			set { fields["email"] = value; }
		}
		public string Password { get; set; }

		/// <summary>Saves the user as a new "_User" row.</summary>
		public Task SignUpAsync() { return SaveAsync(); }
	}

	public class ParsePushNotificationEventArgs : EventArgs
	{
		public string StringPayload { get; private set; }
	}

	public static class ParsePush
	{
		/// <summary>No push notification reaches the stand-in: the event is never raised.</summary>
		public static event EventHandler<ParsePushNotificationEventArgs> ParsePushNotificationReceived
		{
			add { }
			remove { }
		}
	}
}
