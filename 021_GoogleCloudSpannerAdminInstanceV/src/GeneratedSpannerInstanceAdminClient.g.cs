using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Google.Cloud.Spanner.Admin.Instance.V1 {
    public sealed class GetInstanceRequest : Google.Protobuf.IMessage<GetInstanceRequest>, Google.Protobuf.IMessage, System.IEquatable<GetInstanceRequest>, Google.Protobuf.IDeepCloneable<GetInstanceRequest>, Google.Protobuf.IBufferMessage {
        public const int NameFieldNumber = 1;

        public const int FieldMaskFieldNumber = 2;
        private Google.Protobuf.UnknownFieldSet _unknownFields;
        private static readonly Google.Protobuf.MessageParser<GetInstanceRequest> _parser = new Google.Protobuf.MessageParser<GetInstanceRequest>(() => new GetInstanceRequest());
        private Google.Protobuf.WellKnownTypes.FieldMask fieldMask_;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static Google.Protobuf.MessageParser<GetInstanceRequest> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
          get { return global::Google.Cloud.Spanner.Admin.Instance.V1.SpannerInstanceAdminReflection.Descriptor.MessageTypes[11]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
          get { return Descriptor; }
        }

        private string name_ = "";

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public GetInstanceRequest() {
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public GetInstanceRequest(GetInstanceRequest other) : this() {
          name_ = other.name_;
          fieldMask_ = other.fieldMask_ != null ? other.fieldMask_.Clone() : null;
          _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public GetInstanceRequest Clone() {
          return new GetInstanceRequest(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Name {
          get { return name_; }
          set {
            name_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Google.Protobuf.WellKnownTypes.FieldMask FieldMask {
          get { return fieldMask_; }
          set {
            fieldMask_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as GetInstanceRequest);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(GetInstanceRequest other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Name != other.Name) return false;
          if (!object.Equals(FieldMask, other.FieldMask)) return false;
          return object.Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (Name.Length != 0) hash ^= Name.GetHashCode();
          if (fieldMask_ != null) hash ^= FieldMask.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void Google.Protobuf.IBufferMessage.InternalWriteTo(ref Google.Protobuf.WriteContext output) {
          if (Name.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Name);
          }
          if (fieldMask_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(FieldMask);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Name.Length != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Name);
          }
          if (fieldMask_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(FieldMask);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(GetInstanceRequest other) {
          if (other == null) {
            return;
          }
          if (other.Name.Length != 0) {
            Name = other.Name;
          }
          if (other.fieldMask_ != null) {
            if (fieldMask_ == null) {
              FieldMask = new Google.Protobuf.WellKnownTypes.FieldMask();
            }
            FieldMask.MergeFrom(other.FieldMask);
          }
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(Google.Protobuf.CodedInputStream input) {
          input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void Google.Protobuf.IBufferMessage.InternalMergeFrom(ref Google.Protobuf.ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                Name = input.ReadString();
                break;
              }
              case 18: {
                if (fieldMask_ == null) {
                  FieldMask = new Google.Protobuf.WellKnownTypes.FieldMask();
                }
                input.ReadMessage(FieldMask);
                break;
              }
            }
          }
        }

        /// <summary><see cref="Google.Cloud.Spanner.Common.V1.InstanceName"/>-typed view over the <see cref="Name"/> resource name property.</summary>
        public Google.Cloud.Spanner.Common.V1.InstanceName InstanceName {
          get => string.IsNullOrEmpty(Name) ? null : Google.Cloud.Spanner.Common.V1.InstanceName.Parse(Name, true);
          set => Name = value?.ToString() ?? "";
        }
    }

    public sealed class CreateInstanceRequest : Google.Protobuf.IMessage<CreateInstanceRequest>, Google.Protobuf.IMessage, System.IEquatable<CreateInstanceRequest>, Google.Protobuf.IDeepCloneable<CreateInstanceRequest>, Google.Protobuf.IBufferMessage {
        public const int ParentFieldNumber = 1;

        public const int InstanceIdFieldNumber = 2;

        public const int InstanceFieldNumber = 3;
        private Google.Protobuf.UnknownFieldSet _unknownFields;
        private static readonly Google.Protobuf.MessageParser<CreateInstanceRequest> _parser = new Google.Protobuf.MessageParser<CreateInstanceRequest>(() => new CreateInstanceRequest());
        private Instance instance_;

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static Google.Protobuf.MessageParser<CreateInstanceRequest> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
          get { return global::Google.Cloud.Spanner.Admin.Instance.V1.SpannerInstanceAdminReflection.Descriptor.MessageTypes[12]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
          get { return Descriptor; }
        }

        private string parent_ = "";
        private string instanceId_ = "";

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public CreateInstanceRequest() {
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public CreateInstanceRequest(CreateInstanceRequest other) : this() {
          parent_ = other.parent_;
          instanceId_ = other.instanceId_;
          instance_ = other.instance_ != null ? other.instance_.Clone() : null;
          _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public CreateInstanceRequest Clone() {
          return new CreateInstanceRequest(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string Parent {
          get { return parent_; }
          set {
            parent_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string InstanceId {
          get { return instanceId_; }
          set {
            instanceId_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public Instance Instance {
          get { return instance_; }
          set {
            instance_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
          return Equals(other as CreateInstanceRequest);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(CreateInstanceRequest other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Parent != other.Parent) return false;
          if (InstanceId != other.InstanceId) return false;
          if (!object.Equals(Instance, other.Instance)) return false;
          return object.Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
          int hash = 1;
          if (Parent.Length != 0) hash ^= Parent.GetHashCode();
          if (InstanceId.Length != 0) hash ^= InstanceId.GetHashCode();
          if (instance_ != null) hash ^= Instance.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
          return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(Google.Protobuf.CodedOutputStream output) {
          output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void Google.Protobuf.IBufferMessage.InternalWriteTo(ref Google.Protobuf.WriteContext output) {
          if (Parent.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Parent);
          }
          if (InstanceId.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(InstanceId);
          }
          if (instance_ != null) {
            output.WriteRawTag(26);
            output.WriteMessage(Instance);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
          int size = 0;
          if (Parent.Length != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Parent);
          }
          if (InstanceId.Length != 0) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(InstanceId);
          }
          if (instance_ != null) {
            size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Instance);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(CreateInstanceRequest other) {
          if (other == null) {
            return;
          }
          if (other.Parent.Length != 0) {
            Parent = other.Parent;
          }
          if (other.InstanceId.Length != 0) {
            InstanceId = other.InstanceId;
          }
          if (other.instance_ != null) {
            if (instance_ == null) {
              Instance = new Instance();
            }
            Instance.MergeFrom(other.Instance);
          }
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(Google.Protobuf.CodedInputStream input) {
          input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void Google.Protobuf.IBufferMessage.InternalMergeFrom(ref Google.Protobuf.ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                Parent = input.ReadString();
                break;
              }
              case 18: {
                InstanceId = input.ReadString();
                break;
              }
              case 26: {
                if (instance_ == null) {
                  Instance = new Instance();
                }
                input.ReadMessage(Instance);
                break;
              }
            }
          }
        }

        /// <summary><see cref="Google.Api.Gax.ResourceNames.ProjectName"/>-typed view over the <see cref="Parent"/> resource name property.</summary>
        public Google.Api.Gax.ResourceNames.ProjectName ParentAsProjectName {
          get => string.IsNullOrEmpty(Parent) ? null : Google.Api.Gax.ResourceNames.ProjectName.Parse(Parent, true);
          set => Parent = value?.ToString() ?? "";
        }
    }

    /// <summary>The request for
    /// [UpdateInstance][google.spanner.admin.instance.v1.InstanceAdmin.UpdateInstance].</summary>
    public sealed class UpdateInstanceRequest : pb::IMessage<UpdateInstanceRequest>, pb::IMessage, global::System.IEquatable<UpdateInstanceRequest>, pb::IDeepCloneable<UpdateInstanceRequest>, pb::IBufferMessage {

    private static readonly pb::MessageParser<UpdateInstanceRequest> _parser = new pb::MessageParser<UpdateInstanceRequest>(() => new UpdateInstanceRequest());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<UpdateInstanceRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Google.Cloud.Spanner.Admin.Instance.V1.SpannerInstanceAdminReflection.Descriptor.MessageTypes[15]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public UpdateInstanceRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public UpdateInstanceRequest(UpdateInstanceRequest other) : this() {
      instance_ = other.instance_ != null ? other.instance_.Clone() : null;
      fieldMask_ = other.fieldMask_ != null ? other.fieldMask_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public UpdateInstanceRequest Clone() {
      return new UpdateInstanceRequest(this);
    }

    /// <summary>Field number for the "instance" field.</summary>
    public const int InstanceFieldNumber = 1;
    private global::Google.Cloud.Spanner.Admin.Instance.V1.Instance instance_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Cloud.Spanner.Admin.Instance.V1.Instance Instance {
      get { return instance_; }
      set {
        instance_ = value;
      }
    }

    /// <summary>Field number for the "field_mask" field.</summary>
    public const int FieldMaskFieldNumber = 2;
    private global::Google.Protobuf.WellKnownTypes.FieldMask fieldMask_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.FieldMask FieldMask {
      get { return fieldMask_; }
      set {
        fieldMask_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as UpdateInstanceRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(UpdateInstanceRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Instance, other.Instance)) return false;
      if (!object.Equals(FieldMask, other.FieldMask)) return false;
      return object.Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (instance_ != null) hash ^= Instance.GetHashCode();
      if (fieldMask_ != null) hash ^= FieldMask.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (instance_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Instance);
      }
      if (fieldMask_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(FieldMask);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (instance_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Instance);
      }
      if (fieldMask_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FieldMask);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(UpdateInstanceRequest other) {
      if (other == null) {
        return;
      }
      if (other.instance_ != null) {
        if (instance_ == null) {
          Instance = new global::Google.Cloud.Spanner.Admin.Instance.V1.Instance();
        }
        Instance.MergeFrom(other.Instance);
      }
      if (other.fieldMask_ != null) {
        if (fieldMask_ == null) {
          FieldMask = new global::Google.Protobuf.WellKnownTypes.FieldMask();
        }
        FieldMask.MergeFrom(other.FieldMask);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            if (instance_ == null) {
              Instance = new global::Google.Cloud.Spanner.Admin.Instance.V1.Instance();
            }
            input.ReadMessage(Instance);
            break;
          }
          case 18: {
            if (fieldMask_ == null) {
              FieldMask = new global::Google.Protobuf.WellKnownTypes.FieldMask();
            }
            input.ReadMessage(FieldMask);
            break;
          }
        }
      }
    }
  }
}
