// Stand-in for the host platform's COM type libraries (tsComUtils, tsMiddleLayer,
// tsMiddleLayerBusiness, tsObjectFactory, tsFactoryManager, tsAuthInterfaces, tsDataConnection,
// tsGoldSuiteManager, ABExtensionInterfaces): only the types and members the project calls.
using System.Collections.Generic;

namespace Interop.tsComUtils
{
	public class StringCollection : List<string> { }
	public class StringCollectionClass : StringCollection { }

	public class Pair
	{
		public string Name { get; set; }
		public object Value { get; set; }
	}
	public class PairClass : Pair { }

	public class PairCollection : List<Pair> { }
	public class PairCollectionClass : PairCollection { }
}

namespace Interop.tsMiddleLayer
{
	public enum FilterItemJoinType
	{
		joinNone = 0, fijNone = 0, fijtWhere = 0, ACCPAC_NONE = 0,
		joinAnd = 1, jtAND = 1, fijtAnd = 1, fijAND = 1, ACCPAC_AND = 1,
		joinOr = 2, jtOR = 2, ACCPAC_OR = 2
	}

	public enum FilterOperation
	{
		foEqual = 0, foEquals = 0, fopEQUAL = 0, ACCPAC_EQ = 0,
		foNot_Equal = 1,
		fopGREATERTHAN = 2, ACCPAC_GT = 2,
		ACCPAC_GTEQ = 3
	}

	public class FilterItem
	{
		public FilterItemJoinType JoinType { get; set; }
		public string PropertyName { get; set; }
		public FilterOperation Operation { get; set; }
		public object Value { get; set; }
	}
	public class FilterItemClass : FilterItem { }

	public class FilterItemCollection : List<FilterItem> { }
	public class FilterItemCollectionClass : FilterItemCollection { }
}

namespace Interop.tsMiddleLayerBusiness
{
	using Interop.tsComUtils;
	using Interop.tsMiddleLayer;

	public enum BeginEndResult { abeSuccess = 0, eOK = 0, ACCPAC_OK = 0, abeNoRecords = 1 }

	public enum FindResult { found, notFound }

	public interface IPersistentObjectIterator
	{
		object Object { get; }
		bool Next();
	}

	public interface IPersistentObjectSet
	{
		int ObjectCategory { get; set; }
		bool ReadOnly { get; set; }
		IPersistentObjectIterator Begin(out BeginEndResult result);
	}

	public interface ISupportFiltering
	{
		FilterItemCollection Filter { get; set; }
	}

	public interface ISupportSorting
	{
		StringCollection Sort { get; set; }
	}
}

namespace Interop.tsObjectFactory
{
	public interface IObjectInitializer { }

	public interface IObjectFactory
	{
		string DeveloperID { get; set; }
		object CreateObjectEx(System.Guid clsid, System.Guid iid);
	}

	public interface Factory : IObjectFactory { }
}

namespace Interop.tsFactoryManager
{
	using Interop.tsObjectFactory;

	public interface IFactoryManager
	{
		void AddInitializer(string progId, IObjectInitializer initializer);
	}

	public interface IRequireFactoryManager
	{
		void SetFactoryManager(Factory pFactoryManager);
	}
}

namespace Interop.tsAuthInterfaces
{
	public interface ISecurity { }

	public interface IClientID
	{
		string ClientID { get; set; }
	}

	public interface IRequireSecurity
	{
		void SetSecurityManager(ISecurity pSecurityManager);
	}
}

namespace Interop.tsDataConnection
{
	public interface IDataConnection { }

	public interface IRequireDataConnection
	{
		IDataConnection DataConnection { get; set; }
	}
}

namespace Interop.tsGoldSuiteManager
{
	public interface SuiteManager
	{
		void InitializeSecurity();
	}
}

namespace Interop.ABExtensionInterfaces
{
	public interface ICategorizeContact
	{
	}
}
