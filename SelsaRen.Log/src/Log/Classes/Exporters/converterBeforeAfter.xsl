<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the before/after XML output (root "output", one "Operation" element per row change) into the
     HTML report. CSS_FILE and APPLICATION_NAME are replaced before the stylesheet is loaded. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" indent="yes" encoding="utf-16"/>

  <xsl:template match="/output">
    <html>
      <head>
        <title>APPLICATION_NAME - <xsl:value-of select="@server"/>.<xsl:value-of select="@database"/></title>
        <style type="text/css">CSS_FILE</style>
      </head>
      <body>
        <h1><xsl:value-of select="@server"/> / <xsl:value-of select="@database"/></h1>
        <div class="info">Created with APPLICATION_NAME on <xsl:value-of select="@On"/></div>
        <xsl:if test="@under_evaluation = '1'">
          <div class="warning">APPLICATION_NAME is under evaluation on this server and only every 10th operation has been exported.</div>
        </xsl:if>
        <table class="operations">
          <tr>
            <th>Time</th><th>Operation</th><th>Schema</th><th>Table</th><th>User</th><th>Duration</th><th>Key</th><th>Before and after</th>
          </tr>
          <xsl:for-each select="//Operation">
            <tr>
              <xsl:if test="position() mod 2 = 0"><xsl:attribute name="class">odd</xsl:attribute></xsl:if>
              <td><xsl:value-of select="@Time"/></td>
              <td><xsl:value-of select="@OperationType"/><xsl:if test="@Reconstructed = '0'"> (not reconstructed)</xsl:if></td>
              <td><xsl:value-of select="@Schema"/></td>
              <td><xsl:value-of select="@Table"/></td>
              <td><xsl:value-of select="@User"/></td>
              <td><xsl:value-of select="@Duration"/></td>
              <td>
                <xsl:for-each select="Key/Column">
                  <xsl:value-of select="@Name"/> = <xsl:apply-templates select="." mode="value"/><xsl:if test="position() != last()">, </xsl:if>
                </xsl:for-each>
              </td>
              <td>
                <xsl:if test="Column">
                  <table class="details">
                    <tr><th>Column</th><th>Before</th><th>After</th></tr>
                    <xsl:for-each select="Column">
                      <tr>
                        <td><xsl:value-of select="@Name"/></td>
                        <td><xsl:apply-templates select="Before" mode="value"/></td>
                        <td><xsl:apply-templates select="After" mode="value"/></td>
                      </tr>
                    </xsl:for-each>
                  </table>
                </xsl:if>
              </td>
            </tr>
          </xsl:for-each>
        </table>
        <div class="footer"><xsl:value-of select="count(//Operation)"/> operation(s)</div>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*" mode="value">
    <xsl:choose>
      <xsl:when test="@IsNull = '1'"><span class="null">NULL</span></xsl:when>
      <xsl:otherwise><xsl:value-of select="."/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
