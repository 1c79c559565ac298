/*
 * Creates one CustomizationManager on first use and drives the lifecycle of six model components,
 * each fetched from ModelComponentFactory.GetInstance on every property read rather than held in a
 * field. InitializeBackground calls InitializeComponent on them in a fixed order, and Dispose
 * disposes them in that same order. The startup check always answers true and PostRun does
 * nothing.
 */
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.ModelComponent.Customization;

namespace Calvalin.Mbm.Model
{
  class CustomizationManager : ModelBase
  {
    #region Properties

    public ViewHandler ViewHandler
    {
      get
      {
        return ModelComponentFactory.GetInstance<ViewHandler>();
      }
    }

    public CustomizationProject Project
    {
      get
      {
        return ModelComponentFactory.GetInstance<CustomizationProject>();
      }
    }

    public CompileCustomization Compiler
    {
      get
      {
        return ModelComponentFactory.GetInstance<CompileCustomization>();
      }
    }

    public HelpFilesGenerator HelpFiles
    {
      get
      {
        return ModelComponentFactory.GetInstance<HelpFilesGenerator>();
      }
    }

    public SnapshotGenerator Snapshots
    {
      get
      {
        return ModelComponentFactory.GetInstance<SnapshotGenerator>();
      }
    }

    public CustomizationUserState UserState
    {
      get
      {
        return ModelComponentFactory.GetInstance<CustomizationUserState>();
      }
    }

    #endregion

    #region Singleton

    private static CustomizationManager mInstance = null;

    /// <summary>
    /// Built lazily on the first read; the private constructor leaves this getter as the only way
    /// to obtain an instance.
    /// </summary>
    public static CustomizationManager Instance
    {
      get
      {
        if (mInstance == null)
        {
          mInstance = new CustomizationManager();
        }

        return mInstance;
      }
    }

    private CustomizationManager()
    {
    }

    #endregion

    #region ModelBase
    
    public override bool CheckIfTheApplicationShouldStart()
    {
      return true;
    }

    public override void PostRun()
    {
    }

    public override void InitializeBackground()
    {
      // Each property goes back to the factory, so these calls initialize whatever instances the
      // factory returns at this moment.
      ViewHandler.InitializeComponent();
      Project.InitializeComponent();
      Compiler.InitializeComponent();
      HelpFiles.InitializeComponent();
      Snapshots.InitializeComponent();
      UserState.InitializeComponent();
    }

    public override void Dispose()
    {
      ViewHandler.Dispose();
      Project.Dispose();
      Compiler.Dispose();
      HelpFiles.Dispose();
      Snapshots.Dispose();
      UserState.Dispose();
    }
    #endregion

  }
}
