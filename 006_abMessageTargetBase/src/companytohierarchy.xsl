<?xml version="1.0" encoding="utf-8"?>
<!-- Turns the flat XML of a company into the message form: its own values as attributes, one Address element per address type, and its Trades as they came. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes"/>
  <xsl:variable name="fields" select="'|Address1|Address2|Address3|Address4|City|State|PostalCode|Country|'"/>

  <xsl:template match="/Company">
    <Company>
      <xsl:for-each select="@*">
        <xsl:if test="not((starts-with(name(), 'Street') and contains($fields, concat('|', substring-after(name(), 'Street'), '|'))) or (starts-with(name(), 'Shipping') and contains($fields, concat('|', substring-after(name(), 'Shipping'), '|'))) or (starts-with(name(), 'Remittance') and contains($fields, concat('|', substring-after(name(), 'Remittance'), '|'))) or (starts-with(name(), 'Other') and contains($fields, concat('|', substring-after(name(), 'Other'), '|'))))">
          <xsl:copy/>
        </xsl:if>
      </xsl:for-each>
      <Address Type="Street" Address1="{@StreetAddress1}" Address2="{@StreetAddress2}" Address3="{@StreetAddress3}" Address4="{@StreetAddress4}" City="{@StreetCity}" State="{@StreetState}" PostalCode="{@StreetPostalCode}" Country="{@StreetCountry}"/>
      <Address Type="Shipping" Address1="{@ShippingAddress1}" Address2="{@ShippingAddress2}" Address3="{@ShippingAddress3}" Address4="{@ShippingAddress4}" City="{@ShippingCity}" State="{@ShippingState}" PostalCode="{@ShippingPostalCode}" Country="{@ShippingCountry}"/>
      <Address Type="Remittance" Address1="{@RemittanceAddress1}" Address2="{@RemittanceAddress2}" Address3="{@RemittanceAddress3}" Address4="{@RemittanceAddress4}" City="{@RemittanceCity}" State="{@RemittanceState}" PostalCode="{@RemittancePostalCode}" Country="{@RemittanceCountry}"/>
      <Address Type="Other" Address1="{@OtherAddress1}" Address2="{@OtherAddress2}" Address3="{@OtherAddress3}" Address4="{@OtherAddress4}" City="{@OtherCity}" State="{@OtherState}" PostalCode="{@OtherPostalCode}" Country="{@OtherCountry}"/>
      <xsl:copy-of select="Trades"/>
    </Company>
  </xsl:template>
</xsl:stylesheet>
