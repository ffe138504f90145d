// Stand-in for the Parse SDK for Unity (ParseObject, ParseUser, ParseQuery, ParseAnalytics,
// ParseFacebookUtils). It never asks a network: the "server" is an in-memory store shared by the
// whole process, so sign-up, log-in, save, fetch and queries work on the data saved in it.
// Every task is complete when returned, and ContinueWith on a task from here runs its callback at
// once on the calling thread (an exception thrown by the callback stays in the returned task, as
// with Parse). Linking or logging in with Facebook fails: nobody is logged in to Facebook.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	// A finished task whose ContinueWith runs the callback at once.
	public class ParseTask : Task
	{
		ParseTask(Action action) : base(action)
		{
		}

		internal static ParseTask Complete(Action action)
		{
			ParseTask t = new ParseTask(action);
			t.RunSynchronously(TaskScheduler.Default);
			return t;
		}

		internal static ParseTask Done()
		{
			return Complete(delegate { });
		}

		internal static ParseTask Fail(string message)
		{
			UnityEngine.Debug.Log("Parse: " + message);
			return Complete(delegate { throw new InvalidOperationException(message); });
		}

		public new ParseTask ContinueWith(Action<Task> continuation)
		{
			Task self = this;
			return ParseStore.Report(ParseTask.Complete(delegate { continuation(self); }));
		}

		public new ParseTask<TResult> ContinueWith<TResult>(Func<Task, TResult> continuation)
		{
			Task self = this;
			return ParseStore.Report(ParseTask<TResult>.Complete(delegate { return continuation(self); }));
		}
	}

	public class ParseTask<T> : Task<T>
	{
		ParseTask(Func<T> function) : base(function)
		{
		}

		internal static ParseTask<T> Complete(Func<T> function)
		{
			ParseTask<T> t = new ParseTask<T>(function);
			t.RunSynchronously(TaskScheduler.Default);
			return t;
		}

		internal static ParseTask<T> Fail(string message)
		{
			UnityEngine.Debug.Log("Parse: " + message);
			return Complete(delegate { throw new InvalidOperationException(message); });
		}

		public new ParseTask ContinueWith(Action<Task<T>> continuation)
		{
			Task<T> self = this;
			return ParseStore.Report(ParseTask.Complete(delegate { continuation(self); }));
		}

		public new ParseTask<TResult> ContinueWith<TResult>(Func<Task<T>, TResult> continuation)
		{
			Task<T> self = this;
			return ParseStore.Report(ParseTask<TResult>.Complete(delegate { return continuation(self); }));
		}
	}

	// One saved object on the "server".
	class ParseRow
	{
		public string ClassName;
		public string ObjectId;
		public DateTime CreatedAt;
		public DateTime UpdatedAt;
		public string Password;
		public Dictionary<string, object> Data = new Dictionary<string, object>();
	}

	static class ParseStore
	{
		public static readonly object Lock = new object();
		public static List<ParseRow> Rows = new List<ParseRow>();
		public static int LastId;
		public static ParseUser CurrentUser;

		public static ParseRow Find(string className, string objectId)
		{
			foreach (ParseRow r in Rows) {
				if (r.ClassName == className && r.ObjectId == objectId) {
					return r;
				}
			}
			return null;
		}

		public static ParseRow FindUser(string username)
		{
			foreach (ParseRow r in Rows) {
				object name;
				if (r.ClassName == ParseUser.UserClassName && r.Data.TryGetValue("username", out name) && (name as string) == username) {
					return r;
				}
			}
			return null;
		}

		public static string NewId()
		{
			LastId++;
			return "obj" + LastId.ToString("D7", CultureInfo.InvariantCulture);
		}

		// Logs an exception a ContinueWith callback threw; it stays in the task, as with Parse.
		public static T Report<T>(T t) where T : Task
		{
			if (t.IsFaulted) {
				Exception e = t.Exception.InnerException;
				UnityEngine.Debug.Log("Parse: a ContinueWith callback threw " + e.GetType().Name + ": " + e.Message);
			}
			return t;
		}

		public static bool IsNumber(object v)
		{
			return v is int || v is long || v is short || v is byte || v is sbyte || v is ushort || v is uint || v is ulong
				|| v is float || v is double || v is decimal;
		}

		static bool IsWhole(object v)
		{
			return v is int || v is long || v is short || v is byte || v is sbyte || v is ushort || v is uint || v is ulong;
		}

		public static object Add(object v, long amount)
		{
			if (v == null) {
				return amount;
			}
			if (IsWhole(v)) {
				return System.Convert.ToInt64(v, CultureInfo.InvariantCulture) + amount;
			}
			if (IsNumber(v)) {
				return System.Convert.ToDouble(v, CultureInfo.InvariantCulture) + amount;
			}
			throw new InvalidOperationException("Cannot increment a field that is not a number");
		}

		// Compares as the server does: numbers by value whatever their C# type.
		public static int Compare(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b)) {
				if (IsWhole(a) && IsWhole(b)) {
					return System.Convert.ToInt64(a, CultureInfo.InvariantCulture).CompareTo(System.Convert.ToInt64(b, CultureInfo.InvariantCulture));
				}
				return System.Convert.ToDouble(a, CultureInfo.InvariantCulture).CompareTo(System.Convert.ToDouble(b, CultureInfo.InvariantCulture));
			}
			if (a is string && b is string) {
				return string.CompareOrdinal((string)a, (string)b);
			}
			if (a is IComparable && a.GetType() == b.GetType()) {
				return ((IComparable)a).CompareTo(b);
			}
			return Rank(a).CompareTo(Rank(b));
		}

		public static bool Same(object a, object b)
		{
			if (a == null || b == null) {
				return a == null && b == null;
			}
			if (IsNumber(a) && IsNumber(b)) {
				return Compare(a, b) == 0;
			}
			return a.Equals(b);
		}

		static int Rank(object v)
		{
			if (v == null) return 0;
			if (IsNumber(v)) return 1;
			if (v is string) return 2;
			if (v is bool) return 3;
			if (v is DateTime) return 4;
			return 5;
		}
	}

	public class ParseObject
	{
		string className;
		string objectId;
		DateTime? createdAt;
		DateTime? updatedAt;
		// The server's values as last seen, and the changes not saved yet.
		Dictionary<string, object> serverData = new Dictionary<string, object>();
		Dictionary<string, object> setOps = new Dictionary<string, object>();
		Dictionary<string, long> incrementOps = new Dictionary<string, long>();

		public ParseObject(string className)
		{
			this.className = className;
		}

		public string ObjectId { get { return objectId; } }

		public DateTime? CreatedAt { get { return createdAt; } }

		public DateTime? UpdatedAt { get { return updatedAt; } }

		internal string ClassName { get { return className; } }

		// Test hook: empties the store and logs the current user out.
		public static void ResetStore()
		{
			lock (ParseStore.Lock) {
				ParseStore.Rows.Clear();
				ParseStore.LastId = 0;
				ParseStore.CurrentUser = null;
			}
		}

		// A missing key throws KeyNotFoundException, as Parse does.
		public object this[string key]
		{
			get {
				object value;
				if (!TryGet(key, out value)) {
					throw new KeyNotFoundException("Key '" + key + "' not found on the ParseObject");
				}
				return value;
			}
			set {
				setOps[key] = value;
				incrementOps.Remove(key);
			}
		}

		public bool ContainsKey(string key)
		{
			return setOps.ContainsKey(key) || incrementOps.ContainsKey(key) || serverData.ContainsKey(key);
		}

		// Numbers convert between numeric types (a saved int reads back as long or int); anything
		// else must already be a T.
		public T Get<T>(string key)
		{
			object value = this[key];
			if (value is T) {
				return (T)value;
			}
			Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			if (value != null && target.IsPrimitive && value is IConvertible) {
				return (T)System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
			}
			throw new InvalidCastException("Key '" + key + "' holds " + (value == null ? "null" : value.GetType().Name) + ", not " + typeof(T).Name);
		}

		// Adds one, also on the server when saved (added to the saved value, not overwriting it).
		public void Increment(string key)
		{
			object current;
			if (setOps.TryGetValue(key, out current)) {
				setOps[key] = ParseStore.Add(current, 1);
				return;
			}
			long pending;
			incrementOps.TryGetValue(key, out pending);
			incrementOps[key] = pending + 1;
		}

		bool TryGet(string key, out object value)
		{
			if (setOps.TryGetValue(key, out value)) {
				return true;
			}
			long amount;
			if (incrementOps.TryGetValue(key, out amount)) {
				object saved;
				serverData.TryGetValue(key, out saved);
				value = ParseStore.Add(saved, amount);
				return true;
			}
			return serverData.TryGetValue(key, out value);
		}

		public ParseTask SaveAsync()
		{
			lock (ParseStore.Lock) {
				ParseRow row;
				if (objectId == null) {
					if (className == ParseUser.UserClassName) {
						return ParseTask.Fail("a new user must be signed up, not saved");
					}
					row = new ParseRow();
					row.ClassName = className;
					row.ObjectId = ParseStore.NewId();
					row.CreatedAt = DateTime.UtcNow;
					ParseStore.Rows.Add(row);
				} else {
					row = ParseStore.Find(className, objectId);
					if (row == null) {
						return ParseTask.Fail("object not found for update: " + className + " " + objectId);
					}
					object name;
					if (className == ParseUser.UserClassName && setOps.TryGetValue("username", out name)) {
						ParseRow other = ParseStore.FindUser(name as string);
						if (other != null && other != row) {
							return ParseTask.Fail("username " + name + " already taken");
						}
					}
				}
				WriteTo(row);
				return ParseTask.Done();
			}
		}

		// Writes the unsaved changes into the row and takes the row's values back.
		internal void WriteTo(ParseRow row)
		{
			foreach (KeyValuePair<string, object> op in setOps) {
				row.Data[op.Key] = op.Value;
				serverData[op.Key] = op.Value;
			}
			foreach (KeyValuePair<string, long> op in incrementOps) {
				object saved;
				row.Data.TryGetValue(op.Key, out saved);
				row.Data[op.Key] = ParseStore.Add(saved, op.Value);
				serverData[op.Key] = row.Data[op.Key];
			}
			setOps.Clear();
			incrementOps.Clear();
			row.UpdatedAt = DateTime.UtcNow;
			objectId = row.ObjectId;
			createdAt = row.CreatedAt;
			updatedAt = row.UpdatedAt;
		}

		// Takes the saved values; changes not saved yet stay on top of them.
		internal void ReadFrom(ParseRow row)
		{
			serverData = new Dictionary<string, object>(row.Data);
			objectId = row.ObjectId;
			createdAt = row.CreatedAt;
			updatedAt = row.UpdatedAt;
		}

		public ParseTask<ParseObject> FetchAsync()
		{
			lock (ParseStore.Lock) {
				ParseRow row = objectId == null ? null : ParseStore.Find(className, objectId);
				if (row == null) {
					return ParseTask<ParseObject>.Fail("object not found for fetch: " + className + " " + objectId);
				}
				ReadFrom(row);
				ParseObject self = this;
				return ParseTask<ParseObject>.Complete(delegate { return self; });
			}
		}

		internal static ParseObject FromRow(ParseRow row)
		{
			ParseObject o = row.ClassName == ParseUser.UserClassName ? new ParseUser() : new ParseObject(row.ClassName);
			o.ReadFrom(row);
			return o;
		}
	}

	public class ParseUser : ParseObject
	{
		internal const string UserClassName = "_User";

		string password;

		public ParseUser() : base(UserClassName)
		{
		}

		public string Username
		{
			get {
				return ContainsKey("username") ? this["username"] as string : null;
			}
			set {
				this["username"] = value;
			}
		}

		// Kept apart from the fields, as Parse never hands a password back.
		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		public static ParseUser CurrentUser
		{
			get {
				lock (ParseStore.Lock) {
					return ParseStore.CurrentUser;
				}
			}
		}

		public static ParseQuery<ParseUser> Query
		{
			get { return new ParseQuery<ParseUser>(UserClassName); }
		}

		// Saves the new user and makes it the current user. Fails for a taken username.
		public ParseTask SignUpAsync()
		{
			lock (ParseStore.Lock) {
				string name = Username;
				if (ObjectId != null) {
					return ParseTask.Fail("cannot sign up a user that has already signed up");
				}
				if (string.IsNullOrEmpty(name)) {
					return ParseTask.Fail("cannot sign up a user with an empty name");
				}
				if (string.IsNullOrEmpty(password)) {
					return ParseTask.Fail("cannot sign up a user with an empty password");
				}
				if (ParseStore.FindUser(name) != null) {
					return ParseTask.Fail("username " + name + " already taken");
				}
				ParseRow row = new ParseRow();
				row.ClassName = UserClassName;
				row.ObjectId = ParseStore.NewId();
				row.CreatedAt = DateTime.UtcNow;
				row.Password = password;
				ParseStore.Rows.Add(row);
				WriteTo(row);
				ParseStore.CurrentUser = this;
				return ParseTask.Done();
			}
		}

		// Makes a fresh copy of the saved user the current user. Fails for a wrong name or password.
		public static ParseTask<ParseUser> LogInAsync(string username, string password)
		{
			lock (ParseStore.Lock) {
				ParseRow row = ParseStore.FindUser(username);
				if (row == null || row.Password != password) {
					return ParseTask<ParseUser>.Fail("invalid login parameters for " + username);
				}
				ParseUser user = (ParseUser)FromRow(row);
				ParseStore.CurrentUser = user;
				return ParseTask<ParseUser>.Complete(delegate { return user; });
			}
		}
	}

	// Each Where/Order/Limit call gives a new query, as in Parse. Without Limit at most 100
	// objects come back, as from the Parse server.
	public class ParseQuery<T> where T : ParseObject
	{
		string className;
		List<Func<ParseRow, bool>> conditions = new List<Func<ParseRow, bool>>();
		string descendingKey;
		int limit = 100;

		internal ParseQuery(string className)
		{
			this.className = className;
		}

		ParseQuery<T> With(Func<ParseRow, bool> condition)
		{
			ParseQuery<T> q = (ParseQuery<T>)MemberwiseClone();
			q.conditions = new List<Func<ParseRow, bool>>(conditions);
			if (condition != null) {
				q.conditions.Add(condition);
			}
			return q;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			return With(delegate(ParseRow r) {
				object v;
				return r.Data.TryGetValue(key, out v) && ParseStore.Same(v, value);
			});
		}

		public ParseQuery<T> WhereExists(string key)
		{
			return With(delegate(ParseRow r) { return r.Data.ContainsKey(key); });
		}

		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			List<TIn> copy = new List<TIn>(values);
			return With(delegate(ParseRow r) {
				object v;
				if (!r.Data.TryGetValue(key, out v)) {
					return false;
				}
				foreach (TIn candidate in copy) {
					if (ParseStore.Same(v, candidate)) {
						return true;
					}
				}
				return false;
			});
		}

		// Replaces any earlier order. Objects without the key come last.
		public ParseQuery<T> OrderByDescending(string key)
		{
			ParseQuery<T> q = With(null);
			q.descendingKey = key;
			return q;
		}

		public ParseQuery<T> Limit(int count)
		{
			ParseQuery<T> q = With(null);
			q.limit = count;
			return q;
		}

		public ParseTask<IEnumerable<T>> FindAsync()
		{
			lock (ParseStore.Lock) {
				List<ParseRow> found = new List<ParseRow>();
				foreach (ParseRow r in ParseStore.Rows) {
					if (r.ClassName == className && conditions.TrueForAll(delegate(Func<ParseRow, bool> c) { return c(r); })) {
						found.Add(r);
					}
				}
				if (descendingKey != null) {
					string key = descendingKey;
					// A stable sort: objects that compare equal keep the order they were saved in.
					found = new List<ParseRow>(Enumerable.OrderBy(found, delegate(ParseRow r) { return r; }, Comparer<ParseRow>.Create(delegate(ParseRow a, ParseRow b) {
						object va, vb;
						bool ha = a.Data.TryGetValue(key, out va) && va != null;
						bool hb = b.Data.TryGetValue(key, out vb) && vb != null;
						if (ha && hb) {
							return ParseStore.Compare(vb, va);
						}
						return ha == hb ? 0 : (ha ? -1 : 1);
					})));
				}
				List<T> results = new List<T>();
				for (int i = 0; i < found.Count && i < limit; i++) {
					results.Add((T)ParseObject.FromRow(found[i]));
				}
				IEnumerable<T> answer = results;
				return ParseTask<IEnumerable<T>>.Complete(delegate { return answer; });
			}
		}
	}

	public static class ParseAnalytics
	{
		// The event is only logged.
		public static ParseTask TrackEventAsync(string name, IDictionary<string, string> dimensions)
		{
			string text = "";
			if (dimensions != null) {
				foreach (KeyValuePair<string, string> d in dimensions) {
					text += " " + d.Key + "=" + d.Value;
				}
			}
			UnityEngine.Debug.Log("ParseAnalytics event " + name + ":" + text);
			return ParseTask.Done();
		}
	}

	public static class ParseFacebookUtils
	{
		// No user is ever linked, since linking always fails.
		public static bool IsLinked(ParseUser user)
		{
			return false;
		}

		public static ParseTask LinkAsync(ParseUser user, string facebookId, string accessToken, DateTime expiration)
		{
			return ParseTask.Fail("cannot link with Facebook: nobody is logged in to Facebook");
		}

		public static ParseTask<ParseUser> LogInAsync(string facebookId, string accessToken, DateTime expiration)
		{
			return ParseTask<ParseUser>.Fail("cannot log in with Facebook: nobody is logged in to Facebook");
		}
	}
}
