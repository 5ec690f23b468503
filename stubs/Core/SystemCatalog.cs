// Part of the stand-in for SQL Server: the system catalog tables every database has (SQL Server 2012/2014 layout, the
// base tables the log holds catalog changes in). They are added to every file the stand-in reads, so a database's
// file holds only their row changes (e.g. "insert … sys.sysschobjs …" when a table is created).
namespace SelsaRen.EngineCore
{
    public static class SystemCatalog
    {
        /// <summary>The catalog tables in the file format's table and column lines.</summary>
        public const string Tables = @"
table sys.sysschobjs id=34 system
  column id int clustered
  column name sysname
  column nsid int
  column nsclass tinyint
  column status int
  column type char(2)
  column pid int
  column pclass tinyint
  column intprop int
  column created datetime
  column modified datetime
table sys.syscolpars id=41 system
  column id int clustered
  column number smallint clustered
  column colid int clustered
  column name sysname
  column xtype tinyint
  column utype int
  column length smallint
  column prec tinyint
  column scale tinyint
  column collationid int
  column status int
  column maxinrow smallint
  column xmlns int
  column dflt int
  column chk int
  column idtval varbinary(64)
table sys.sysscalartypes id=40 system
  column id int clustered
  column schid int
  column name sysname
  column xtype tinyint
  column length smallint
  column prec tinyint
  column scale tinyint
  column collationid int
  column status int
  column created datetime
  column modified datetime
  column dflt int
  column chk int
table sys.sysclsobjs id=64 system
  column class tinyint clustered
  column id int clustered
  column name sysname
  column status int
  column type char(2)
  column intprop int
  column created datetime
  column modified datetime
table sys.sysowners id=27 system
  column id int clustered
  column name sysname
  column type char(1)
  column sid varbinary(85)
  column password varbinary(256)
  column dfltsch sysname
  column status int
  column created datetime
  column modified datetime
  column deflanguage sysname
table sys.syssingleobjrefs id=74 system
  column class tinyint clustered
  column depid int clustered
  column depsubid int clustered
  column indepid int
  column indepsubid int
  column status int
table sys.sysrowsets id=5 system
  column rowsetid bigint clustered
  column ownertype tinyint
  column idmajor int
  column idminor int
  column numpart int
  column status int
  column fgidfs smallint
  column rcrows bigint
table sys.sysidxstats id=54 system
  column id int clustered
  column indid int clustered
  column name sysname
  column status int
  column intprop int
  column fillfact tinyint
  column type tinyint
  column tinyprop tinyint
  column dataspace int
  column lobds int
  column rowset bigint
table sys.sysiscols id=55 system
  column idmajor int clustered
  column idminor int clustered
  column subid int clustered
  column status int
  column intprop int
  column tinyprop1 tinyint
  column tinyprop2 tinyint
table sys.sysobjvalues id=60 system
  column valclass tinyint clustered
  column objid int clustered
  column subobjid int clustered
  column valnum int clustered
  column value sql_variant
  column imageval varbinary(8000)
table sys.systypedsubobjs id=73 system
  column class tinyint clustered
  column idmajor int clustered
  column subid int clustered
  column name sysname
  column xtype tinyint
  column utype int
  column length smallint
  column prec tinyint
  column scale tinyint
  column collationid int
  column status int
  column intprop int
table sys.sysbinobjs id=70 system
  column class tinyint clustered
  column id int clustered
  column nsid int
  column name sysname
  column status int
  column type char(2)
  column intprop int
  column created datetime
  column modified datetime
table sys.sysbinsubobjs id=71 system
  column class tinyint clustered
  column idmajor int clustered
  column subid int clustered
  column name sysname
  column status int
  column intprop int
table sys.sysftinds id=25 system
  column id int clustered
  column status int
  column crtype char(1)
  column crstart datetime
  column crend datetime
  column crrows bigint
  column crerrors int
  column crschver binary(8)
  column crtsnext binary(8)
  column sensitivity tinyint
  column bXVTDocidUseBaseT tinyint
  column batchsize int
  column nextdocid bigint
  column fgid int
table sys.sysprivs id=29 system
  column class tinyint clustered
  column id int clustered
  column subid int clustered
  column grantee int clustered
  column grantor int clustered
  column type char(4) clustered
  column state char(1)
table sys.sysnsobjs id=47 system
  column class tinyint clustered
  column id int clustered
  column name sysname
  column nsid int
  column status int
  column intprop int
  column created datetime
table sys.syscerts id=57 system
  column id int clustered
  column name sysname
  column issuer varbinary(884)
  column snum varbinary(32)
  column thumbprint varbinary(32)
  column pkey varbinary(4700)
  column encrtype char(2)
  column cert varbinary(8000)
  column status int
table sys.sysasymkeys id=95 system
  column id int clustered
  column name sysname
  column thumbprint varbinary(32)
  column bitlength int
  column algorithm char(2)
  column modified datetime
  column pkey varbinary(4700)
  column encrtype char(2)
  column pukey varbinary(8000)
table sys.sysxprops id=51 system
  column class tinyint clustered
  column id int clustered
  column subid int clustered
  column name sysname clustered
  column value sql_variant
table sys.sysrts id=56 system
  column id int clustered
  column remsvc nvarchar(256)
  column brkrinst sysname
  column addr nvarchar(256)
  column miraddr nvarchar(256)
  column lifetime datetime
table sys.sysmultiobjrefs id=75 system
  column class tinyint clustered
  column depid int clustered
  column depsubid int clustered
  column indepid int clustered
  column indepsubid int clustered
  column status int
table sys.sysguidrefs id=78 system
  column class tinyint clustered
  column id int clustered
  column subid int clustered
  column guid uniqueidentifier
  column status int
table sys.sysremsvcbinds id=59 system
  column id int clustered
  column name sysname
  column scid int
  column remsvc nvarchar(256)
  column status int
table sys.sysxmlplacement id=69 system
  column placingid int clustered
  column ordinal int clustered
  column placedid int
  column status int
  column minoccur int
  column maxoccur int
  column defval nvarchar(4000)
table sys.sysxmlfacet id=68 system
  column compid int clustered
  column ord int clustered
  column kind char(2)
  column status smallint
  column dflt nvarchar(4000)
table sys.sysxmlcomponent id=67 system
  column id int clustered
  column xsdid int
  column uriord int
  column qual tinyint
  column nameid int
  column symspace char(1)
  column nmscope int
  column kind char(1)
  column deriv char(1)
  column status int
  column enum char(1)
  column defval nvarchar(4000)
table sys.sysqnames id=72 system
  column qid int clustered
  column hash int clustered
  column nid int clustered
  column name nvarchar(4000)
table sys.sysftstops id=79 system
  column stoplistid int clustered
  column stopword nvarchar(64) clustered
  column lcid int clustered
  column status tinyint
table sys.sysxlgns id=80 system
  column id int clustered
  column name sysname
  column sid varbinary(85)
  column status int
  column type char(1)
table sys.sysftproperties id=81 system
  column property_list_id int clustered
  column property_id int clustered
  column property_name nvarchar(256)
  column guid_identifier uniqueidentifier
  column int_identifier int
  column string_description nvarchar(512)
table sys.sysextfileformats id=82 system
  column file_format_id int clustered
  column name sysname
  column format_type tinyint
  column field_terminator nvarchar(10)
  column string_delimiter nvarchar(10)
  column date_format nvarchar(50)
  column use_type_default bit
  column serde_method nvarchar(255)
  column row_terminator nvarchar(10)
  column encoding nvarchar(10)
  column data_compression nvarchar(255)
";
    }
}
