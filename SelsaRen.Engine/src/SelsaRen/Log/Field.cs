using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;

using SelsaRen.Activation;
using SelsaRen.Common;
using SelsaRen.Engine;
 
namespace SelsaRen.Log
{    	 
	/// <summary>
	/// An abstract base responsible for methods and properties for accessing data encapsulated in database transaction
	/// log's field objects.
	/// </summary>
	/// <remarks>
	/// All members of the class are thread safe.
	/// </remarks>
	[Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
	public abstract partial class Field : IField
	{
		
		#region Public members

#region Methods

        /// <summary>
        /// Accepts a visitor of the field.
        /// </summary>
        public abstract object Accept(IFieldVisitor visitor);

        /// <summary>
        /// Returns the value of the field.
        /// </summary>
        public abstract object GetValue();

        /// <summary>
        /// Retrieves string representation of the field.
        /// </summary>
        /// <remarks>
        /// To get the string value of a blob data type field value, you should <b>internally</b> call
        /// Field.GetBinaryStream() and use the InflatedLength 
        /// property to determine if the whole data is available before accessing the stream.
        /// </remarks>
        public override string ToString()
		{
			// The constructor that takes a native handle leaves m_isNull as a placeholder (true),
			// so initialization must run before the flag is read.
			LazyInitialization(false);
			
			if (m_isNull)
			{
				return Utility.NULL_STRING;
			}
			else
			{
				// One shared static visitor serves every field; the value text comes from the
				// visitor, not from this class.
				return Accept(s_fieldToStringVisitor).ToString();
			}
		}

		#endregion
		
		#region Properties

	    /// <summary>
	    /// Returns false if the field upon its initialization has determined
	    /// that its content is technically too large to fit in memory.
	    /// </summary>
        /// <remarks>Always verify that the field is valid, before accessing 
        /// it.</remarks>
	    public virtual bool IsValid
	    {    
		    // Reading any property first forces lazy initialization, because the flags and column
		    // are placeholders until then.
		    [return: MarshalAs(UnmanagedType.U1)] get
		    {
               	LazyInitialization(false);
                return m_isValid;
		    }
	    }

        /// <summary>
        /// Specifies whether field's value is NULL.
        /// </summary>
        public virtual bool IsNull
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
               	LazyInitialization(false);
                return m_isNull;
            }
        }

        /// <summary>
        /// Specifies whether the field is one of the new or old blob data types.
        /// </summary>
        public virtual bool IsBlob
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
               	LazyInitialization(false);
                return m_isBlob;      
            }
        }

		/// <summary>
		/// Returns name of the column.
		/// </summary>
		public virtual string Name
		{
			get
			{
				LazyInitialization(false);
				return m_column.Name;				
			}
        }

        /// <summary>
        /// The number of bytes for local in-row field data where applicable or number of bytes
        /// for <b>the inflated version</b> of the data from a remote data page.
        /// </summary>
        public virtual uint SizeInBytes
        {
            get
            {
               	LazyInitialization(false);
                return m_size;
            }
        }
		
		/// <summary>
		/// Returns the full SQL Server type declaration of a column including the variant type of
		/// the value in the field object.
		/// </summary>
		public virtual string SqlServerTypeDeclaration
		{
			get
			{
				LazyInitialization(false);
				return m_column.SqlServerTypeDeclaration;
			}			
		}

		/// <summary>
		/// Returns the full SQL Server type declaration with all available family members included.
		/// </summary>
		public virtual string FullTypeDeclaration
		{
			get
			{
				LazyInitialization(false);
				return m_column.FullTypeDeclaration;
			}
		}
		
		/// <summary>
		/// Returns type of the column's value described as <see cref="DatabaseFieldType"/> enum.
		/// </summary>
		public virtual DatabaseFieldType Type
		{
			get
			{
				LazyInitialization(false);
				return m_column.Type;				
			}
		}

		/// <summary>
		/// Returns the unique column ID by which it is considered unique within the given database.
		/// </summary>
		public virtual int ColumnId
		{	
			get
			{
				LazyInitialization(false);
				return m_column.Id;
			}
		}

        /// <summary>
        /// Returns column's body.
        /// </summary>
        public virtual IColumn Column
        {
            get
            {
                LazyInitialization(false);
                return m_column;
            }
        }

        /// <summary>
        /// Returns true if the field is part of primary key.
        /// </summary>
        public virtual bool IsPartOfPrimaryKey
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                LazyInitialization(false);
                return m_column.IsPartOfPrimaryKey;
            }
        }

        /// <summary>
        /// Returns true if the field is part of clustered index.
        /// </summary>
        public virtual bool IsPartOfClusteredIndex
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                LazyInitialization(false);
                return m_column.IsPartOfClusteredIndex;
            }
        }

        /// <summary>
        /// Retrieves the binary stream for reading.
        /// All binary streams are unidirectional/forward-only, i.e. they allow only for reading
        /// or only for writing within their expected target content scenarios.
        /// They don't allow for seeking, only for reading at a time.
        /// Every call to this method will internally open another handle to the binary source
        /// data or file stream, so before opening another stream you should verify
        /// whether a such already exists and reuse it.
        /// </summary>
        /// <returns>
        /// Binary stream initialized with the binary data representation of the field.
        /// If stream can't be initialized null value is returned.
        /// If more binary streams of the same field are required they shouldn't neccessary be opened
        /// using this method again.
        /// Use the BinaryStream.CreateFreshCloneStream() method instead.
        /// </returns>
        /// <remarks>
        /// All binary streams must be disposed by the caller after use.
        /// </remarks>
        public virtual BinaryStream GetBinaryStream()
	    {
            // The fast path takes no lock. If a stream was already set or built, the caller gets a
            // fresh clone, and the field keeps the original.
            BinaryStream stream = GetBinaryStreamClone();

            if (stream != null)
                return stream;

            // This takes the same monitor as lazy and background initialization, so only one
            // thread builds the stream.
            Lock lockRelease = new Lock(m_monitor);

		    try
		    {
                // Check again under the lock, because another thread may have built the stream
                // after the unlocked check.
                stream = GetBinaryStreamClone();

                if (stream != null)
                    return stream;

                InitializeBinaryStream();

                // This can still be null if initialization produced no stream. Any stream returned
                // is a new clone that the caller must dispose.
                return GetBinaryStreamClone();
		    }
		    finally
		    {
				lockRelease.Dispose();
		    }
        }

        /// <summary>
        /// Retrieves the binary stream for reading at some undefined time in the future
        /// in the context of another thread allowing the caller to possibly initialize
        /// other binary streams in the meantime.
        /// </summary>
        /// <returns>
        /// Asynchronous handle of getting the binary stream to complete with the EndGetBinaryStream method.
        /// </returns>
        public virtual IAsyncResult BeginGetBinaryStream()
        {
            // The queued work is GetBinaryStream itself, so the result follows the same rules: a
            // fresh clone or null.
            return new SimpleAsyncResult<BinaryStream>(GetBinaryStream, null, null);
        }

        /// <summary>
        /// Retrieves results of the asynchronous binary stream a callback method.
        /// </summary>
        /// <param name="asyncResult">
        /// Asynchronous handle of getting the binary stream that was completed.
        /// </param>
        /// <returns>
        /// Binary stream data initialized in the context of another thread.
        /// If more binary streams of the same field are required they shouldn't neccessary be opened
        /// using this method again.
        /// Use the BinaryStream.CreateFreshCloneStream() method instead.
        /// </returns>
        /// <remarks>
        /// All binary streams must be disposed by the caller after use.
        /// </remarks>
        public virtual BinaryStream EndGetBinaryStream(IAsyncResult asyncResult)
        {   
            SimpleAsyncResult<BinaryStream> theAsyncResult = asyncResult as SimpleAsyncResult<BinaryStream>;

            // Only handles created by BeginGetBinaryStream are accepted. A null or foreign
            // IAsyncResult throws ArgumentException.
            if (theAsyncResult == null)
            {
                throw new ArgumentException("Bad asyncResult argument.");
            }
            return theAsyncResult.End;
        }

        /// <summary>
        /// Sets binary stream externally for appropriate field.
        /// Intended to be called by the database log readers implementations.
        /// </summary>
        /// <param name="stream">
        /// Specifies binary data stream.
        /// </param>
        public virtual void SetBinaryStream(BinaryStream stream)
        {
            // This is set under the monitor so it cannot interleave with stream initialization.
            // GetBinaryStreamClone checks this stream before the internal one, so it takes
            // precedence.
            using (new Lock(m_monitor))
                m_externallySetBinaryStream = stream;
        }

        /// <summary>
        /// Returns the value of the field as SQL string representation.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// It is the responsibility of client code to verify the returned value appropriateness
        /// with respect to nullability of the field.
        /// </remarks>
        public virtual string GetValueAsSqlString()
        {
        	LazyInitialization(false);
        	// The order matters: an invalid field becomes INVALID_VALUE_SQL_STRING, a null field
        	// becomes the NULL string, and only a valid non-null value reaches the visitor.
        	return IsValid ? (IsNull ? Utility.NULL_STRING : Accept(s_fieldToSqlStringVisitor).ToString())
            	: INVALID_VALUE_SQL_STRING;
        }

        internal static Field CreateNullField(Row row, Column column)
        {
            return new NullFieldImplementation(row, column);
        }

        #endregion

		#region Object members and comparison methods and properties

        /// <summary>
        /// Serves as a hash function for a particular type. Fields that compare equal always have
        /// the same type, so null, invalid and blob fields, whose content is not hashed, hash by it.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
		{
			return (int) Type;
		}

	    /// <summary>
	    /// Determines whether this field is considered equal to another field.
	    /// </summary>
	    /// <returns>
	    /// True if the objects are equal, else false.
	    /// </returns>
	    /// <remarks>
	    /// <para>
	    /// It is the responsibility of client code calling this method to verify that the referenced 
	    /// objects really are Field objects (and then use the appropriate <b>strong</b> overload).
	    /// </para>
	    /// </remarks>
	    [return: MarshalAs(UnmanagedType.U1)]
	    public virtual bool Equals(IField other)
	    {
		    // Cases the reference check can settle are answered without touching content.
		    // Otherwise content is compared in equality mode, which lets new blob types return on
		    // differing in-row data without opening streams.
		    ReferenceComparisonHelper.ReferenceComparisonResult result =
			    ReferenceComparisonHelper.ReferenceComparisonRight(this, other);
		    if (ReferenceComparisonHelper.CanConvertResultToEqualsResult(result))
				return ReferenceComparisonHelper.ConvertResultToEqualsResult(result);
		    else
			    return CompareContent(other, true) == 0;
	    }

	    /// <summary>
	    /// Determines whether this instance is considered equal to another instance.
	    /// </summary>
	    /// <param name="other">
	    /// The other object.
	    /// </param>
	    /// <returns>
	    /// True if the objects are equal, else false.
	    /// </returns>
	    /// <remarks>
	    /// <para>
	    /// It is the responsibility of client code calling this method to verify that the referenced 
	    /// objects really are Field objects (and then use the appropriate <b>strong</b> overload).
	    /// </para>
	    /// </remarks>
	    [return: MarshalAs(UnmanagedType.U1)]
	    public override bool Equals(object other)
	    {
		    // A non-IField argument becomes null here and is handled by the reference check.
		    return Equals(other as IField);
	    }

	    /// <summary>
	    /// Compares this instance with another instance.
	    /// </summary>
	    /// <param name="other">
	    /// The other object.
	    /// </param>
	    /// <returns>
	    /// A number less than zero if this instance is less than the value parameter, zero if this instance is
	    /// equal to the value parameter, or a number greater than zero if this instance is greater than
	    /// the value parameter.
	    /// </returns>
	    /// <remarks>
	    /// <para>
	    /// It is the responsibility of client code calling this method to verify that the referenced 
	    /// objects really are Field objects (and then use the appropriate <b>strong</b> overload).
	    /// </para>
	    /// </remarks>
	    public virtual int CompareTo(IField other)
	    { 
		    // Ordering mode compares blobs fully through their streams, never taking the
		    // equality-only shortcut.
		    ReferenceComparisonHelper.ReferenceComparisonResult result =
			    ReferenceComparisonHelper.ReferenceComparisonRight(this, other);
		    if (ReferenceComparisonHelper.CanConvertResultToCompareToResult(result))
				return ReferenceComparisonHelper.ConvertResultToCompareToResult(result);
		    else
			    return CompareContent(other, false);
	    }

        /// <summary>
        /// Compares this instance with another instance.
        /// </summary>
        /// <param name="other">
        /// The other object.
        /// </param>
        /// <returns>
        /// A number less than zero if this instance is less than the value parameter, zero if this instance is
        /// equal to the value parameter, or a number greater than zero if this instance is greater than
        /// the value parameter.
        /// </returns>
        /// <remarks>
        /// <para>
        /// It is the responsibility of client code calling this method to verify that the referenced 
        /// objects really are Field objects (and then use the appropriate <b>strong</b> overload).
        /// </para>
        /// </remarks>
        public virtual int CompareTo(object other)
        {
            return CompareTo(other as IField);
        }

        /// <summary>
        /// Tests whether two instances are considered equal.
        /// </summary>
        /// <param name="first">One instance.</param>
        /// <param name="second">The other instance.</param>
        /// <returns>True if the objects are equal.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator== (Field first, Field second)
		{
			// first is dereferenced only when the reference check cannot decide.
			ReferenceComparisonHelper.ReferenceComparisonResult result =
				ReferenceComparisonHelper.ReferenceComparison(first, second);
			if (ReferenceComparisonHelper.CanConvertResultToEqualsResult(result))
				return ReferenceComparisonHelper.ConvertResultToEqualsResult(result);
			else
				return first.CompareContent(second, true) == 0;
		}

        /// <summary>
        /// Tests whether two instances are unequal.
        /// </summary>
        /// <param name="first">One instance.</param>
        /// <param name="second">The other instance.</param>
        /// <returns>True if the objects are unequal.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator!= (Field first, Field second)
		{
			return !(first == second);
		}

        /// <summary>
        /// Tests whether one instance is smaller than the other.
        /// </summary>
        /// <param name="first">One instance.</param>
        /// <param name="second">The other instance.</param>
        /// <returns>True if the first object is smaller.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator<  (Field first, Field second)
		{
			// This calls CompareTo on first directly, so a null first operand throws
			// NullReferenceException. A null second operand goes through the reference check in
			// CompareTo(IField).
			return first.CompareTo(second) < 0;
		}

        /// <summary>
        /// Tests whether one instance is smaller or equal to the other.
        /// </summary>
        /// <param name="first">One instance.</param>
        /// <param name="second">The other instance.</param>
        /// <returns>True if the first object is smaller or equal.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator<= (Field first, Field second)
		{
			return first.CompareTo(second) <= 0;
		}
		
        /// <summary>
        /// Tests whether one instance is bigger than the other.
        /// </summary>
        /// <param name="first">One instance.</param>
        /// <param name="second">The other instance.</param>
        /// <returns>True if the first object is bigger.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator>  (Field first, Field second)
		{
			return first.CompareTo(second) > 0;
		}

        /// <summary>
        /// Tests whether one instance is bigger or equal to the other.
        /// </summary>
        /// <param name="first">One instance.</param>
        /// <param name="second">The other instance.</param>
        /// <returns>True if the first object is bigger or equal.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator>= (Field first, Field second)
		{
			return first.CompareTo(second) >= 0;		
		}

        #endregion

		#endregion

		#region Protected members
		
        internal Row Row
        {
            get
            {
                return m_row;
            }
        }

        protected abstract int CompareToVirtual(IField other);

        #endregion

        #region Serialization members

        /// <summary>
        /// Full initialization, including the byte data, runs before serializing, because the
        /// native handle and the streams are not serialized.
        /// </summary>
        [OnSerializing]
		internal void OnSerializingMethod(StreamingContext context)
		{
			CompleteLazyInitialization();
		}
		
		[OnDeserializing]
		internal void OnDeserializingMethod(StreamingContext context)
		{
			// m_monitor is not serialized and must exist before any member locks on it. A
			// deserialized field has no native handle, so it relies on the state captured at
			// serialization.
			m_monitor = new object();
		}
		
		#endregion

		#region Private members
        
        /// <summary>
        /// Invalid values still render as a NULL literal, with a marker in a SQL comment.
        /// </summary>
        internal static string INVALID_VALUE_SQL_STRING = "NULL/*INVALID VALUE*/";

        // Async initialization members.
        [NonSerialized]
        private static WaitCallback s_backgroundInitializationCallback = null;

        [NonSerialized]
        private static WaitCallback s_backgroundInitializationOfBlobStreamCallback = null;

        // Static visitor members.
        [NonSerialized]
        private static FieldToStringVisitor s_fieldToStringVisitor = null;
        [NonSerialized]
        private static FieldToSqlStringVisitor s_fieldToSqlStringVisitor = null;

        // ThreadLocal
        [NonSerialized, ThreadStatic]
        private static FieldFactoryHandle t_fieldFactory = null;

        /// <summary>
        /// This native handle is not serialized. It is cleared once both the byte data and a binary
        /// stream exist.
        /// </summary>
        [NonSerialized]
        private FieldHandle m_coreField;

		/// <summary>
		/// A null m_column means "not initialized". The constructor taking a Column sets it at
		/// once, so that path never initializes lazily.
		/// </summary>
		private Column m_column;
		private Row m_row;
		private uint m_size;

        private bool m_isValid;
        private bool m_isNull;
        private bool m_isBlob;

        [NonSerialized]
        private BinaryStream m_externallySetBinaryStream;

        [NonSerialized]
        private BlobBinaryStream m_internalBinaryStream;

		private byte[] m_binaryData;

		[NonSerialized] 
		private object m_monitor; // Mutex to protect concurrency
		
		/// <summary>
		/// Reading Data completes both the column and the byte data initialization.
		/// </summary>
		private byte[] Data
		{
			get
			{
				CompleteLazyInitialization();
				return m_binaryData;
			}
		}
		
        /// <summary>
        /// The visitors and callbacks are created once, so queueing work reuses one delegate
        /// instead of allocating one per field.
        /// </summary>
        static Field()
        {
            s_fieldToStringVisitor = new FieldToStringVisitor();
            s_fieldToSqlStringVisitor = new FieldToSqlStringVisitor();

            s_backgroundInitializationCallback = InvokeBackgroundInitializationWorkMethod;

            s_backgroundInitializationOfBlobStreamCallback = InvokeBackgroundInitializationOfBlobStreamWorkMethod;            
        }

	    private void LazyInitialization([MarshalAs(UnmanagedType.U1)]bool invokedFromBinaryStreamInitialization)
	    {
		    // The unlocked check keeps the already-initialized path lock-free.
		    if (m_column == null) // Not initialized
		    {
			    using (new Lock(m_monitor))
				    Initialize(invokedFromBinaryStreamInitialization);
		    }
	    }        

        private void LazyInitialization()
        {
            LazyInitialization(false);
        }

        /// <summary>
        /// The byte data is initialized only after the column and flags.
        /// </summary>
        private void CompleteLazyInitialization()
        {
            LazyInitialization(false);
            LazyBinaryDataInitialization();            
        }

        private void InitializeForBinaryStreamInitialization()
        {
            Initialize(true);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsInitialized()
        {
            return m_column != null;
        }        

        private void ReleaseCoreFieldIfNoLongerNeeded()
        {
            // The native handle is released only when both the byte data and a stream (external or
            // internal) are present.
            if (m_binaryData != null && BinaryStreamInitialized())
            {
                m_coreField = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool BinaryStreamInitialized()
        {
            return m_externallySetBinaryStream != null || m_internalBinaryStream != null;
        }

		/// <summary>
		/// CreateNullField uses this constructor. The field is initialized immediately, with an
		/// empty byte array, and no background work is queued.
		/// </summary>
		protected Field(Row row, Column column)
		{
			m_coreField = null;
			m_column = column;
			m_row = row;
        	m_size = 0;
        	
			m_isValid = true; // No exception is thrown, for now
			m_isNull = true;
			m_isBlob = false;
			m_binaryData = new byte[0];

			m_monitor = new object();
		}

        /// <summary>
        /// The flags below are placeholders until initialization replaces them.
        /// </summary>
        protected Field(Row row, FieldHandle coreField)
		{			
			m_coreField = coreField;
			m_row       = row;

			// Default initialized members - will be initialized lazily
			m_size = 0;

			m_isValid = true; // No exception is thrown, for now
			m_isNull = true;
			m_isBlob = false;

			// The monitor must exist before work is queued, because background initialization
			// locks it.
			m_monitor = new object();

            // The null check happens before queueing, so a null handle never reaches the thread
            // pool. The queued item holds only a weak reference, so pending work does not keep an
            // unreachable field alive.
            if (coreField == null)
                 throw new ArgumentNullException("coreField");

            // Prefer using bounded queue, acknowledging
            // its the safest when considering .Net 3.5 <-> 4.0 differences
            // https://connect.microsoft.com/VisualStudio/feedback/details/799570/threadpool-queueuserworkitem-exception
            ThreadPoolThrottler.UnsafeQueueUserWorkItemWithRetry(s_backgroundInitializationCallback,
                new WeakReference(this));
		}

        private static void InvokeBackgroundInitializationWorkMethod(object state)
        {
            // Target is null if the field was collected; then there is nothing to initialize.
            Field field = (state as WeakReference).Target as Field;
           
            if (!object.ReferenceEquals(field, null))
            {
                field.BackgroundInitialization();
            }
        }

        private void ScheduleBackgroundInitialization()
        {
            // Prefer using bounded queue, acknowledging
            // its the safest when considering .Net 3.5 <-> 4.0 differences
            // https://connect.microsoft.com/VisualStudio/feedback/details/799570/threadpool-queueuserworkitem-exception
            ThreadPoolThrottler.UnsafeQueueUserWorkItemWithRetry(s_backgroundInitializationCallback,
                new WeakReference(this));
        }

        private void BackgroundInitialization()
        {
            if (m_column == null) // Not initialized
            {
                // Background work never waits. If another thread holds the monitor, this step is
                // skipped and that thread's lazy initialization does the work.
                using (Lock lockRelease = new Lock(m_monitor, Lock.LockState.TryLocked))
                {
                    if (lockRelease.State == Lock.LockState.Locked)
                    {
                        Initialize(false);
                    }
                }
            }
        }

        private void ScheduleBackgroundInitializationOfBlobBinaryStream()
        {
            // Prefer using bounded queue, acknowledging
            // its the safest when considering .Net 3.5 <-> 4.0 differences
            // https://connect.microsoft.com/VisualStudio/feedback/details/799570/threadpool-queueuserworkitem-exception
            ThreadPoolThrottler.UnsafeQueueUserWorkItemWithRetry(
                s_backgroundInitializationOfBlobStreamCallback, new WeakReference(this));            
        }

        private void BackgroundInitializationOfBlobBinaryStream()
        {
            // A stream is prebuilt in the background only when the row's operation hints it for
            // this column. The unlocked check here is repeated under the lock below.
            if (!BinaryStreamInitialized() && ApplicablePrepareBlobFieldHintSet())
            {
                using (Lock lockRelease = new Lock(m_monitor, Lock.LockState.TryLocked))
                {
                    if (lockRelease.State == Lock.LockState.Locked)
                    {
                        if (!BinaryStreamInitialized())
                        {
                            InitializeBinaryStream();
                        }
                    }
                }
            }
        }

        private static void InvokeBackgroundInitializationOfBlobStreamWorkMethod(object state)
        {
            Field field = (state as WeakReference).Target as Field;
            
            if (!object.ReferenceEquals(field, null))
            {
                field.BackgroundInitializationOfBlobBinaryStream();
            }
        }

        /// <summary>
        /// Returns false when there is no row or no operation. It reads m_column.Id, so the column
        /// must already be set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ApplicablePrepareBlobFieldHintSet()
        {
            DmlLogOperation operation;
            Row row = m_row;
            
            if (row == null)
                return false;

            operation = row.Operation;

            if (operation == null)
                return false;

            return operation.ApplicablePrepareBlobFieldHintSet(m_row.RelationToOperation, m_column.Id);
        }        

        private BinaryStream GetBinaryStreamClone()
		{
            // Each stream is read once into a local, so a concurrent SetBinaryStream cannot swap
            // it between the null check and the clone.
            BinaryStream externallySetBinaryStream = m_externallySetBinaryStream;
            
            if (externallySetBinaryStream != null)
            {
                return externallySetBinaryStream.CreateFreshCloneStream();
            }

            BlobBinaryStream internalBinaryStream = m_internalBinaryStream;
            
            if (internalBinaryStream != null)
            {
                return internalBinaryStream.CreateFreshCloneStream();
            }

            // Returns null when neither an external nor an internal stream exists yet.
            return null; 
        }   

        [return: MarshalAs(UnmanagedType.U1)]        
        private bool CompareContentForEquals(IField other)
        {
            return CompareContent(other, true) == 0;
        }

        private int CompareContentForCompareTo(IField other)
        {
            return CompareContent(other, false);
        }

        private int CompareContent(IField other, [MarshalAs(UnmanagedType.U1)] bool compareForEqualityOnly)
        {
	        // Fields of different types are ordered by their DatabaseFieldType value. For example,
	        // type 3 against type 5 gives -1, and 5 against 3 gives 1. Such fields are never
	        // equal.
	        if (Type != other.Type)
	        {
		        int ret = -1;
				
		        if (Type >= other.Type)
			        ret = -(ret);
				
		        return ret;
	        }		

	        if (!IsValid)
            {
                // ~0 is -1. Invalid sorts before valid, and two invalid fields compare as equal.
                return other.IsValid ? ~0 : 0;
            }

            if (!other.IsValid)
	        {
		        return 1;
	        }

            // either a mismatch of nullability or both null -> no need to compare content.
	        if (IsNull) 
	        {
                // NULL sorts before non-NULL (~0 is -1), and two NULLs are equal.
                return other.IsNull ? 0 : ~0;
            }
			
	        if (other.IsNull) 
	        {
		        return 1;
	        }

            // non-mismatched or non-null at this point
            if (!IsBlob && !other.IsBlob)
			{
                // Non-blob fields must be the same runtime class, because CompareToVirtual casts
                // the other field to its own type.
                if (this.GetType() != other.GetType())
                {
                    throw new ArgumentException("CompareTo() can compare only objects of the same type. (2)");
                }

                // overriden virtual method invocation
                return CompareToVirtual(other);
            }
            else    // optimized blob comparison performance in terms of memory and disk space
            {
                // This runs if either side is a blob, including a blob compared with a non-blob.
                return CompareBlobContents(other, compareForEqualityOnly);
            }
        }   

        private int CompareBlobContents(IField other, [MarshalAs(UnmanagedType.U1)] bool compareForEqualityOnly)
        {         
            // optimized property access
            if (IsBlob && other.IsBlob)
            {
            	// Blob comparison optimization - when type is new blob type
                if (SelsaRen.Log.Column.IsNewBlobType(m_column.Type))
                {
                   // For new blob types, equal in-row data means equal. In equality mode,
                   // differing in-row data returns 1 without opening streams.
                   if (InRowDataEquals(other as Field)) return 0;

                   if (compareForEqualityOnly) return 1;
                }
			}
         	
			BinaryStream firstStream = null, secondStream = null;
         	
             try
		     {
		     	// Both streams are requested before either is awaited, so they can load
		     	// concurrently.
		     	IAsyncResult firstAsync = BeginGetBinaryStream();
                IAsyncResult otherAsync = other.BeginGetBinaryStream();

                firstStream  = EndGetBinaryStream(firstAsync);
                secondStream = other.EndGetBinaryStream(otherAsync);

                // Equality mode only ever yields 0 or 1.
                if (compareForEqualityOnly)
                    return firstStream.Equals(secondStream) ? 0 : 1;

                else
                    return firstStream.CompareTo(secondStream);
		     }
		     finally
		     {         
                    // Both streams are clones owned by this method, so they are disposed even if
                    // the comparison throws.
                    if (firstStream != null)
                        firstStream.Dispose();

                    if (secondStream != null)
                        secondStream.Dispose();
		     }
        }             
        #endregion
    }
}
