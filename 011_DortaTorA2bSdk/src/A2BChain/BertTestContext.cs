/*
 * Bundles a BERT property set, a node link table and a results object behind plain get/set
 * properties, with no checks or copying, so callers read and replace them freely.
 */
using Serilog;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.A2BChain
{
  internal class BertTestContext
  {
    private A2bBertProp bertProperties;
    private BertNodeTable linkInfo;

    /// <summary>
    /// Property for BERT Test operation
    /// </summary>
    internal A2bBertProp BertProperties
    {
      get
      {
        return this.bertProperties;
      }
      set
      {
        this.bertProperties = value;
      }
    }

    internal BertNodeTable LinkInfo
    {
      get
      {
        return this.linkInfo;
      }
      set
      {
        this.linkInfo = value;
      }
    }

    private A2bBertResults bertResults;

    /// <summary>
    /// Property for retrieving BERT test results
    /// </summary>
    internal A2bBertResults BertResults
    {
      get
      {
        return this.bertResults;
      }
      set
      {
        this.bertResults = value;
      }
    }

    /// <summary>
    /// Creates all three objects up front, so the getters of a new context never return null unless
    /// a caller later assigns null through a setter.
    /// </summary>
    public BertTestContext()
    {
      this.bertProperties = new A2bBertProp();
      this.linkInfo = new BertNodeTable();
      this.bertResults = new A2bBertResults();
    }
  }
}
