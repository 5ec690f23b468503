<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the XML output (root "output", one "operation" element per operation) into the HTML report.
     CSS_FILE and APPLICATION_NAME are replaced before the stylesheet is loaded. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" encoding="utf-16"/>

  <!-- The operation attributes in report order, as name=caption; only attributes that some operation has are shown. -->
  <xsl:variable name="columns" select="'lsn=LSN;previous_lsn=Previous LSN;type=Operation;schema=Schema;object=Object;parent_schema=Parent schema;parent_object=Parent object;user=User;user_id_or_sid=User ID;trans_id=Transaction ID;trans_begin=Begin time;trans_end=End time;trans_description=Transaction description;trans_duration=Duration;spid=SPID;state=State;page_id=Page ID;slot_id=Slot ID;id_key=Key;row_ordinal=Row;reconstructed=Reconstructed;partially_reconstructed=Partially reconstructed;'"/>

  <xsl:template match="/output">
    <html>
      <head>
        <title>APPLICATION_NAME - <xsl:value-of select="@server"/>.<xsl:value-of select="@database"/></title>
        <style type="text/css">CSS_FILE</style>
      </head>
      <body>
        <h1><xsl:value-of select="@server"/> / <xsl:value-of select="@database"/></h1>
        <div class="info">Created with APPLICATION_NAME on <xsl:value-of select="@time"/></div>
        <xsl:if test="@under_evaluation = '1'">
          <div class="warning">APPLICATION_NAME is under evaluation on this server and only every 10th operation has been exported.</div>
        </xsl:if>
        <table class="operations">
          <tr>
            <xsl:call-template name="headers">
              <xsl:with-param name="list" select="$columns"/>
            </xsl:call-template>
            <th>Details</th>
          </tr>
          <xsl:for-each select="operation">
            <tr>
              <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">odd</xsl:attribute></xsl:if>
              <xsl:call-template name="cells">
                <xsl:with-param name="list" select="$columns"/>
                <xsl:with-param name="operation" select="."/>
              </xsl:call-template>
              <td><xsl:apply-templates select="." mode="details"/></td>
            </tr>
          </xsl:for-each>
        </table>
        <div class="footer"><xsl:value-of select="count(operation)"/> operation(s)</div>
      </body>
    </html>
  </xsl:template>

  <xsl:template name="headers">
    <xsl:param name="list"/>
    <xsl:if test="$list">
      <xsl:variable name="item" select="substring-before($list, ';')"/>
      <xsl:variable name="attribute" select="substring-before($item, '=')"/>
      <xsl:if test="/output/operation/@*[name() = $attribute]">
        <th><xsl:value-of select="substring-after($item, '=')"/></th>
      </xsl:if>
      <xsl:call-template name="headers">
        <xsl:with-param name="list" select="substring-after($list, ';')"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <xsl:template name="cells">
    <xsl:param name="list"/>
    <xsl:param name="operation"/>
    <xsl:if test="$list">
      <xsl:variable name="attribute" select="substring-before(substring-before($list, ';'), '=')"/>
      <xsl:if test="/output/operation/@*[name() = $attribute]">
        <td><xsl:value-of select="$operation/@*[name() = $attribute]"/></td>
      </xsl:if>
      <xsl:call-template name="cells">
        <xsl:with-param name="list" select="substring-after($list, ';')"/>
        <xsl:with-param name="operation" select="$operation"/>
      </xsl:call-template>
    </xsl:if>
  </xsl:template>

  <!-- Row values: one line per column; an update shows the old and the new value. -->
  <xsl:template match="operation" mode="details">
    <xsl:if test="column">
      <table class="details">
        <tr>
          <th>Column</th><th>Type</th>
          <xsl:choose>
            <xsl:when test="column/old_value or column/new_value"><th>Old value</th><th>New value</th></xsl:when>
            <xsl:otherwise><th>Value</th></xsl:otherwise>
          </xsl:choose>
        </tr>
        <xsl:for-each select="column">
          <tr>
            <td><xsl:value-of select="@name"/></td>
            <td><xsl:value-of select="@type"/></td>
            <xsl:choose>
              <xsl:when test="old_value or new_value">
                <td><xsl:apply-templates select="old_value" mode="value"/></td>
                <td><xsl:apply-templates select="new_value" mode="value"/></td>
              </xsl:when>
              <xsl:otherwise><td><xsl:apply-templates select="." mode="value"/></td></xsl:otherwise>
            </xsl:choose>
          </tr>
        </xsl:for-each>
      </table>
    </xsl:if>
    <xsl:if test="clustered_key/column">
      <div>Key: <xsl:for-each select="clustered_key/column"><xsl:value-of select="@name"/> = <xsl:apply-templates select="." mode="value"/><xsl:if test="position() != last()">, </xsl:if></xsl:for-each></div>
    </xsl:if>
    <xsl:for-each select="ddl_details">
      <div>Before:</div><pre><xsl:value-of select="previous_state_script"/></pre>
      <div>After:</div><pre><xsl:value-of select="subsequent_state_script"/></pre>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="*" mode="value">
    <xsl:choose>
      <xsl:when test="@null = '1'"><span class="null">NULL</span></xsl:when>
      <xsl:otherwise><xsl:value-of select="."/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
